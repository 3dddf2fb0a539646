/*
 * Combines the meshes under this object for static batching whenever it is enabled.
 */
using UnityEngine;

public class batchingUtl : MonoBehaviour {

	void OnEnable () {
        StaticBatchingUtility.Combine(gameObject);
	}
}
