/*
 * After each Update it turns its object to face m_target; it does nothing without a target, or
 * when both share a position, where no direction exists.
 */
using UnityEngine;

public class XFaceToCamera : MonoBehaviour
{
	public Transform m_target;

	protected void LateUpdate()
	{
		if (m_target != null)
		{
			Vector3 dir = m_target.position - transform.position;
			if (dir != Vector3.zero)
			{
				transform.rotation = Quaternion.LookRotation(dir);
			}
		}
	}
}
