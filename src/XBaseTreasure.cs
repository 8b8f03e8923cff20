/*
 * A trigger-sphere pickup that subclasses customise through Initial, Run and the two Process
 * hooks. Until something enters the trigger, it counts toward m_lifeTime, then destroys itself and
 * deletes its effect. When a Player or Enemy unit enters and the matching hook returns true, the
 * pickup is marked used and drops its effect. If it has a SpriteText child, it shows that text
 * while sliding upward and is destroyed after m_showTextTime.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
[AddComponentMenu("ProjectX/SystemModule/XBaseTreasure")]
public class XBaseTreasure : MonoBehaviour
{
	public XSFX m_sfx;
	public float m_lifeTime = 5;
	public float m_showTextTime = 1f;
	public Vector3 m_textFlyDirection = new Vector3(0, 2, 1);

	protected SpriteText _m_text;
	protected XSFX _m_sfx;

	private bool _m_isUsed;
	private bool _m_startTimeCount;
	private bool _m_startLifeCount;
	private float _m_lifeTimeCount;
	private float _m_showTextTimeCount;

	private Collider _m_collider;
	private Transform _m_thisTrans;
	private XFaceToCamera _m_textFaceToCam;

	public Transform thisTransform
	{
		get { return _m_thisTrans; }
	}
	
	// Use this for initialization
	protected void Awake()
	{
		_m_collider = GetComponent<SphereCollider>();
		_m_collider.isTrigger = true;
		_m_thisTrans = transform;

		_m_text = GetComponentInChildren<SpriteText>();
		if (_m_text != null)
		{
			_m_textFaceToCam = _m_text.GetComponent<XFaceToCamera>();
			// The pickup text is turned to face the main camera and stays hidden until the pickup
			// is used.
			_m_textFaceToCam.m_target = Camera.main.transform;
			_m_text.enabled = false;
		}
	}

	protected void Start()
	{
		// The inspector value is replaced with a world point half a unit above the spawn position,
		// and the text slide in Update moves the object toward it.
		m_textFlyDirection = thisTransform.position + new Vector3(0, 0.5f, 0);
		_m_startLifeCount = true;
		
		if (m_sfx != null)
		{
			_m_sfx = XMain.instance.sfxManager.Create(
				m_sfx.name, thisTransform.position, 1);
		}

		Initial();
	}

	protected virtual void Initial()
	{
	}

	// Update is called once per frame
	protected void Update()
	{
		// The subclass per-frame hook runs before either timer is checked.
		Run();

		if (_m_startLifeCount)
		{
			if (_m_lifeTimeCount >= m_lifeTime)
			{
				Destroy(gameObject);
				if (_m_sfx != null)
				{
					_m_sfx.mute = true;
					XMain.instance.sfxManager.Delete(ref _m_sfx);
				}
			}
			else
			{
				_m_lifeTimeCount += Time.deltaTime;
			}
		}

		if (_m_startTimeCount)
		{
			if (_m_text != null)
			{
				if (_m_showTextTimeCount >= m_showTextTime)
				{
					Destroy(gameObject);
					_m_startTimeCount = false;
					_m_showTextTimeCount = 0;
				}
				else
				{
					_m_showTextTimeCount += Time.deltaTime;

					Vector3 velocity = Vector3.zero;
					thisTransform.position = Vector3.SmoothDamp(thisTransform.position, m_textFlyDirection, ref velocity, 0.05f);
				}
			}
		}
	}
	
	protected void OnTriggerEnter(Collider other)
	{
		if (_m_isUsed)
			return;

		// Any collider entering stops the lifetime countdown, even one without an XUnit or one the
		// hooks reject.
		_m_startLifeCount = false;
		XUnit unit = other.gameObject.GetComponent<XUnit>();
		if (unit != null)
		{
			bool completed = false;
			if (unit.tag == "Player")
			{
				completed = ProcessPlayerDefine(ref unit);
			}
			else if (unit.tag == "Enemy")
			{
				completed = ProcessEnemyDefine(ref unit);
			}
			
			// set used
			if (completed)
			{
				// Once used, later trigger entries return at the top, and the text countdown only
				// starts when there is text to show.
				_m_isUsed = true;
				if (_m_sfx != null)
				{
					XMain.instance.sfxManager.Delete(ref _m_sfx);
				}
				if (_m_text != null)
				{
					_m_text.enabled = true;
					_m_startTimeCount = true;
				}
			}
		}
	}

	protected virtual void Run()
	{}

	protected virtual bool ProcessPlayerDefine(ref XUnit unit)
	{
		return false;
	}

	protected virtual bool ProcessEnemyDefine(ref XUnit unit)
	{
		return false;
	}
}
