/*
 * Lets a car collect "boom" boxes it drives through. It adds a bonus keyed by the box's tag,
 * bursts the box, and plays a hit sound if sound effects were on at Start.
 */
using UnityEngine;

public class boomDedect : MonoBehaviour {

    public AudioSource hit;
    bool sfxEn;
    driftCount bonusCount;

    void Start()
    {
        bonusCount = GetComponent<BaseCarV2>()._driftCount;

        // The sound setting is read once, so changes during the level are not picked up.
        if (MyPrefab.getSfxState() == 1)
        {
            sfxEn = true;
        }
        else
        {
            sfxEn = false;
        }
    }

	void OnTriggerEnter (Collider other) {
        // Relies on boomBox.Start having renamed the box.
        if (other.gameObject.name == "boom")
        {
            bonusCount.AddBonus(other.gameObject.tag);
            other.gameObject.GetComponent<boomBox>().OnBoom();
            if (sfxEn)
            {
                hit.Play();
            }
        }
	}
}
