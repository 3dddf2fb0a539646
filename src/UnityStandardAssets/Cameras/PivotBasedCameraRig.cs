using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	// Base for camera rigs that hold a camera under a pivot transform.
	public abstract class PivotBasedCameraRig : AbstractTargetFollower
	{
		protected Transform m_Cam;
		protected Transform m_Pivot;
		protected Vector3 m_LastTargetPosition;

		protected virtual void Awake()
		{
			// The camera must be a child object, and its parent is used as the pivot.
			m_Cam = GetComponentInChildren<Camera>().transform;
			m_Pivot = m_Cam.parent;
		}
	}
}
