/*
 * Moves the XCamera rig to follow a target unit on each late update, but only on the axes where
 * the target sits inside the XCameraRange bounds.
 */
using UnityEngine;

public class XDirector : MonoBehaviour
{
	public XCamera m_camera;

	private XUnit _m_target;
	public XUnit takeTarget
	{
		get { return _m_target; }
		set { _m_target = value; }
	}

	public void SwitchTargetSmoothly(XUnit unit)
	{
		if (_m_target != unit)
		{
			// Switching to a different unit turns following off; nothing in this class turns it
			// back on or assigns the new unit.
			_m_enable = false;
		}
	}
	
	private XCameraRange _m_cameraRange;
	private bool _m_enable = true;
	private Vector3 _m_targetPos = Vector3.zero;
	
	// Use this for initialization
	protected void Awake()
	{
		_m_cameraRange = GetComponentInChildren<XCameraRange>();
		
		if (m_camera == null)
		{
			XDebug.LogError("XDirector::Awake: No camera is setted!!");
			gameObject.active = false;
			return;
		}
	}
	
	protected void LateUpdate()
	{
		if (_m_enable && _m_target != null)
		{
			_m_targetPos = m_camera.thisTransform.position;
			if (_m_cameraRange != null)
			{
				Vector3 targetPos = _m_target.thisTransform.position;
				// Axes are handled separately: with x bounds -50 to 50, a target at x 60 leaves
				// the camera's x where it was, while z can still follow.
				if (targetPos.x >= _m_cameraRange.m_cameraLimitedRangeMin.x && targetPos.x <= _m_cameraRange.m_cameraLimitedRangeMax.x)
				{
					_m_targetPos.x = targetPos.x;
				}
				if (targetPos.z >= _m_cameraRange.m_cameraLimitedRangeMin.y && targetPos.z <= _m_cameraRange.m_cameraLimitedRangeMax.y)
				{
					_m_targetPos.z = targetPos.z;
				}
			}

			m_camera.thisTransform.position = _m_targetPos;
		}
	}
}
