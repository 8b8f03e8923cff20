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

	public void EquipSkin(XSkin skin)
	{
		_m_skin = Equip(_m_skin, skin);
	}

	public void EquipWeapon(XWeapon weapon)
	{
		_m_weapon = Equip(_m_weapon, weapon);
	}

	/// <summary>
	/// The part becomes a child of the unit at its origin; the earlier one is destroyed.
	/// </summary>
	private T Equip<T>(T old, T part) where T : Component
	{
		if (old != null)
		{
			Destroy(old.gameObject);
		}
		part.transform.parent = transform;
		part.transform.localPosition = Vector3.zero;
		return part;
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
