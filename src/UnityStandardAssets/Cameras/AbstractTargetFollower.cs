using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	// Base for cameras that follow a target; the rig moves after the target has moved.
	public abstract class AbstractTargetFollower : MonoBehaviour
	{
		[SerializeField] protected Transform m_Target;

		protected abstract void FollowTarget(float deltaTime);

		void LateUpdate()
		{
			if (m_Target == null)
				return;
			FollowTarget(Time.deltaTime);
		}

		public virtual void SetTarget(Transform newTransform)
		{
			m_Target = newTransform;
		}
	}
}
