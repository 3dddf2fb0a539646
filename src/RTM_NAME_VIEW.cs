using UnityEngine;

public class RTM_NAME_VIEW : MonoBehaviour {

	public TextMesh txtMesh;
	private Transform target;
	// Use this for initialization
	public void SetStart(Transform _target, string name){
		// Update uses target, so this must be called before the first frame.
		target = _target;
		txtMesh.text = name;
	}
	// Update is called once per frame
	void Update () {
		transform.position = target.position;
	}
}
