/// <summary>
/// Keeps one stage object per GameStage and tracks the current one; assigning stage calls Leave on
/// the old stage and Enter on the new. DEFAULT_STAGE, the starting value, sizes the array and maps
/// to no stage, so the first assignment only enters. Stages with no entry give null and are
/// skipped.
/// </summary>
public class XStageManager
{
	private GameStage _m_stage = GameStage.DEFAULT_STAGE;
	private XBaseStage[] _m_stages = new XBaseStage[(int)GameStage.DEFAULT_STAGE];

	/// <summary>
	/// Setting a stage leaves the old one and enters the new one.
	/// </summary>
	public GameStage stage
	{
		get { return _m_stage; }
		set
		{
			// Assigning the current stage again leaves it and then re-enters it.
			XBaseStage oldStage = GetStage(_m_stage);
			if (oldStage != null)
			{
				oldStage.Leave();
			}

			_m_stage = value;

			XBaseStage newStage = GetStage(_m_stage);
			if (newStage != null)
			{
				newStage.Enter();
			}
		}
	}

	public XStageManager()
	{
		_m_stages[(int)GameStage.LOGIN_STAGE] = new XLoginStage();
		_m_stages[(int)GameStage.LOBBY_STAGE] = new XBaseStage(GameStage.LOBBY_STAGE, EPanels.LobbyPanel);
		_m_stages[(int)GameStage.BATTLE_STAGE] = new XBaseStage(GameStage.BATTLE_STAGE, EPanels.BattlePanel);
	}

	public XBaseStage GetStage(GameStage stage)
	{
		if (stage == GameStage.DEFAULT_STAGE)
		{
			return null;
		}
		return _m_stages[(int)stage];
	}
}
