/*
 * Stores a control-scheme choice when clicked and asks the control settings manager to refresh.
 */
using UnityEngine;

public class SetControlStyleButton : MonoBehaviour {

    public CONTROLTYPE CType;
    public controlSettingManager CSM;

    public enum CONTROLTYPE { TOUCH_C,GYRO_C,STEERING_WHEEL_C}

	void Start () {
	}

    void OnClick()
    {
        // Index 0 is touch, 1 is gyro and 2 is steering wheel, the same as the enum's declared
        // order.
        if (CType == CONTROLTYPE.GYRO_C)
        {
            MyPrefab.setControlSelect(1);
        }
        else if (CType == CONTROLTYPE.TOUCH_C)
        {
            MyPrefab.setControlSelect(0);
        }
        else if (CType == CONTROLTYPE.STEERING_WHEEL_C)
        {
            MyPrefab.setControlSelect(2);
        }
        CSM.ChechControls();
    }
}
