/*
 * Spawns its own copies of the unit and weapon prefabs and equips the weapon on the new unit. Each
 * frame it issues a light attack on E or a heavy attack on R, then moves the clone by axis input.
 */
using UnityEngine;

public class UnitMain : MonoBehaviour 
{
	public XUnit m_unit;
	public XWeapon m_weapon;
	
	//variables
	private XUnit	_m_unit;
	private XWeapon	_m_weapon;
	public float m_speed = 100;
	private Vector3 _m_moveDirection = Vector3.zero;

	protected void Start()
	{
		_m_weapon = Instantiate(m_weapon) as XWeapon;
		_m_unit = Instantiate(m_unit) as XUnit;
		_m_unit.EquipWeapon(_m_weapon);
	}

	protected void Update()
	{
		// Because E is checked first, pressing E and R in the same frame issues only the light
		// attack.
		if (Input.GetKeyDown(KeyCode.E))
		{
			if (_m_unit.weapon != null)
			{
				_m_unit.IssueAttackOrder(XAttackType.LIGHT_ATTACK);
			}
		}
		else if (Input.GetKeyDown(KeyCode.R))
		{
			if (_m_unit.weapon != null)
			{
				_m_unit.IssueAttackOrder(XAttackType.HEAVY_ATTACK);
			}
		}

		_m_moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		// Turns the input into world space relative to the unit's facing, so a Vertical value of 1
		// becomes the unit's forward direction.
		_m_moveDirection = _m_unit.transform.TransformDirection(_m_moveDirection);
		_m_unit.Move(_m_moveDirection, m_speed * Time.deltaTime);
	}
}
