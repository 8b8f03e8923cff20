using UnityEngine;

/// <summary>
/// Drives its unit from the virtual game pad while enableGamePad is on.
/// </summary>
public class XPlayerController : MonoBehaviour
{
	public XUnit m_unit;
	public float m_speed = 100;

	private bool _m_enableGamePad = true;

	public bool enableGamePad
	{
		get { return _m_enableGamePad; }
		set { _m_enableGamePad = value; }
	}

	protected void Update()
	{
		if (!_m_enableGamePad)
		{
			return;
		}

		XVirtualGamePad gamePad = XMain.instance.ui.mainPanelOperator.battlePanelOperator.hud.virtualGamePad;

		// The pad gives x and y on screen; the unit moves on the ground plane, x and z.
		Vector3 dir = gamePad.direction;
		if (dir != Vector3.zero)
		{
			m_unit.MoveRotate(new Vector3(dir.x, 0, dir.y), m_speed * dir.magnitude * Time.deltaTime);
		}

		if (gamePad.GetButtonState(XGamePadButtonType.ATTACK).m_down)
		{
			m_unit.IssueAttackOrder(XAttackType.LIGHT_ATTACK);
		}
		if (gamePad.GetButtonState(XGamePadButtonType.SKILL_1).m_down)
		{
			m_unit.IssueAttackOrder(XAttackType.SKILL_1);
		}
		if (gamePad.GetButtonState(XGamePadButtonType.SKILL_2).m_down)
		{
			m_unit.IssueAttackOrder(XAttackType.SKILL_2);
		}
	}
}
