using UnityEngine;

/// <summary>
/// Root of a battle scene; the director's camera follows the player's unit.
/// </summary>
public class XBattleRoot : MonoBehaviour
{
	private static XBattleRoot _m_instance;

	private XPlayerController _m_playerController;

	public static XBattleRoot instance
	{
		get { return _m_instance; }
	}

	public XPlayerController playerController
	{
		get { return _m_playerController; }
	}

	protected void Awake()
	{
		_m_instance = this;
		_m_playerController = GetComponentInChildren<XPlayerController>();
	}

	protected void Start()
	{
		XDirector director = GetComponentInChildren<XDirector>();
		director.takeTarget = _m_playerController.m_unit;
	}
}
