using UnityEngine;

[AddComponentMenu("ProjectX/SystemModule/XUnit")]
public class XUnit : MonoBehaviour
{
	private Transform _m_thisTrans;
	private XSkin _m_skin;
	private XWeapon _m_weapon;
	private XUnitAttributeOperator _m_unitAttributeOp = new XUnitAttributeOperator();

	private AnimState _m_animState = AnimState.NON;
	private XAttackType _m_attackType;
	private Animation _m_attackAnimation;

	public Transform thisTransform
	{
		get { return _m_thisTrans; }
	}

	public XWeapon weapon
	{
		get { return _m_weapon; }
	}

	public XUnitAttributeOperator unitAttributeOp
	{
		get { return _m_unitAttributeOp; }
	}

	public AnimState animState
	{
		get { return _m_animState; }
	}

	public XAttackType attackType
	{
		get { return _m_attackType; }
	}

	/// <summary>
	/// The skin becomes a child of the unit at its origin; an earlier skin is destroyed.
	/// </summary>
	public void EquipSkin(XSkin skin)
	{
		if (_m_skin != null)
		{
			Destroy(_m_skin.gameObject);
		}
		_m_skin = skin;
		_m_skin.transform.parent = transform;
		_m_skin.transform.localPosition = Vector3.zero;
	}

	public void EquipWeapon(XWeapon weapon)
	{
		if (_m_weapon != null)
		{
			Destroy(_m_weapon.gameObject);
		}
		_m_weapon = weapon;
		_m_weapon.transform.parent = transform;
		_m_weapon.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Moves delta along dir in world space; a zero dir does nothing.
	/// </summary>
	public void Move(Vector3 dir, float delta)
	{
		if (dir != Vector3.zero)
		{
			thisTransform.position = thisTransform.position + dir.normalized * delta;
		}
	}

	/// <summary>
	/// Like Move, and the unit also turns to face dir.
	/// </summary>
	public void MoveRotate(Vector3 dir, float delta)
	{
		if (dir != Vector3.zero)
		{
			Move(dir, delta);
			thisTransform.rotation = Quaternion.LookRotation(dir);
		}
	}

	/// <summary>
	/// Plays the skin's clip named after the attack type, if it has one; the unit is back to
	/// NORMAL when it ends.
	/// </summary>
	public void IssueAttackOrder(XAttackType type)
	{
		_m_animState = AnimState.ATTACK;
		_m_attackType = type;
		_m_attackAnimation = null;

		if (_m_skin != null)
		{
			Animation anim = _m_skin.GetComponentInChildren<Animation>();
			if (anim != null && anim.GetClip(type.ToString()) != null)
			{
				anim.Play(type.ToString());
				_m_attackAnimation = anim;
			}
		}
	}

	protected void Awake()
	{
		_m_thisTrans = transform;
		// A unit made in the editor may come with its skin.
		_m_skin = GetComponentInChildren<XSkin>();
		_m_animState = AnimState.NORMAL;
	}

	protected void Update()
	{
		if (_m_animState == AnimState.ATTACK)
		{
			if (_m_attackAnimation == null || !_m_attackAnimation.isPlaying)
			{
				_m_animState = AnimState.NORMAL;
			}
		}
	}
}
