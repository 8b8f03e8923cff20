/*
 * Keeps a child camera at a fixed pitch and distance from this rig, also while in edit mode, and
 * adds a random jitter for a set number of seconds after ShakeCamera.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("ProjectX/SystemModule/XCamera")]
public class XCamera : MonoBehaviour
{
	private Camera _m_camera;
	private Transform _m_camTrans;
	private Transform _m_thisTrans;

	private bool _m_cameraShake;
	private float _m_shakeTimeCount;

	public float m_cameraAng = 45.0f;
	public float m_cameraDistance = -200.0f;

	public Transform thisTransform
	{
		get { return _m_thisTrans; }
	}

	public void ShakeCamera(float sec)
	{
		_m_cameraShake = true;
		_m_shakeTimeCount = sec;
	}

	public void Move(Vector3 dir, float delta)
	{
		if (dir != Vector3.zero)
		{
			_m_thisTrans.TransformDirection(dir);
			dir.Normalize();
		}
		_m_thisTrans.Translate(dir * delta);
	}

	// Use this for initialization
	protected void Awake()
	{
		_m_camera = GetComponentInChildren<Camera>();
		_m_camTrans = _m_camera.transform;
		_m_thisTrans = transform;
	}

	// Update is called once per frame
	protected void Update()
	{
	}

	protected void LateUpdate()
	{
		_m_camTrans.rotation = Quaternion.Euler(m_cameraAng, 0, 0);
		// With the defaults, Euler(45,0,0) gives forward (0,-0.707,0.707), and multiplying by -200
		// puts the camera about 141 units above and 141 behind the rig.
		Vector3 distance = _m_camTrans.forward * m_cameraDistance;
		_m_camTrans.position = _m_thisTrans.position + distance;

		if (_m_cameraShake)
		{
			if (_m_shakeTimeCount > 0)
			{
				// Each frame the camera is pushed up to 0.25 units in a random direction until the
				// seconds run out.
				Vector3 offset = UnityEngine.Random.onUnitSphere * .25f;
				_m_camTrans.position += offset;
				_m_shakeTimeCount -= Time.deltaTime;
			}
			else
			{
				_m_cameraShake = false;
			}
		}
	}
}
