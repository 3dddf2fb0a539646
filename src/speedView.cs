/*
 * Writes a speed value and a gear number into two TextMeshes.
 */
using UnityEngine;

public class speedView : MonoBehaviour {

 public TextMesh speedMesh;
 public TextMesh gearMesh;

  
	

  public void SetSpeed(float speed)
  {
     // The "000" format rounds and pads to three digits, so 7.6 shows as "008".
     speedMesh.text = speed.ToString("000");

  }

  public void SetGear(int gear)
  {
   gearMesh.text = gear.ToString();
  
  }


}
