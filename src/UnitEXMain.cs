/*
 * Drives a unit already referenced from the scene. Start clones the weapon prefab and equips the
 * copy. Update moves the unit while W or S is held and attacks when A is pressed.
 */
using UnityEngine;

public class UnitEXMain : MonoBehaviour 
{
	public XUnit m_unit;
	public XWeapon m_weapon;

	//variables
	private XWeapon	_m_weapon;

	protected void Start()
	{
		_m_weapon = Instantiate(m_weapon) as XWeapon;
		m_unit.EquipWeapon(_m_weapon);
	}

	protected void Update()
	{
		// move
		if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S))
		{
			Vector3 dir = new Vector3(0, 0, 1);
			// The axis runs from -1 to 1, so S yields a backward vector, and scaling by deltaTime
			// keeps the step rate independent of frame rate.
			m_unit.MoveRotate(dir * Input.GetAxis("Vertical"), 100 * Time.deltaTime);
		}

		// attack
		if(Input.GetKeyDown(KeyCode.A))
		{
			m_unit.IssueAttackOrder(XAttackType.LIGHT_ATTACK);
		}
	}

	protected void LateUpdate()
	{
		for(int i = 0; i <30; ++i)
		{
			Debug.Log("FPS low!!");
		}
	}
}
