using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	// Rig that follows its target's position and turns toward where the target heads.
	public class AutoCam : PivotBasedCameraRig
	{
		[SerializeField] private float m_MoveSpeed = 3;
		[SerializeField] private float m_TurnSpeed = 1;

		protected override void FollowTarget(float deltaTime)
		{
			if (deltaTime <= 0)
				return;

			// Heading is the target's velocity while it moves, otherwise the way it faces.
			Vector3 heading = m_Target.forward;
			Rigidbody body = m_Target.GetComponent<Rigidbody>();
			if (body != null && body.velocity.magnitude > 1)
				heading = body.velocity;
			heading.y = 0;

			transform.position = Vector3.Lerp(transform.position, m_Target.position, deltaTime * m_MoveSpeed);
			if (heading.sqrMagnitude > 0)
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(heading, Vector3.up), deltaTime * m_TurnSpeed);
		}
	}
}
