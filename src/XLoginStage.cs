/// <summary>
/// Loads the login panel on enter and unloads it on leave.
/// </summary>
public class XLoginStage : XBaseStage
{
	public delegate void LoadSceneDoneHandler();
	public event LoadSceneDoneHandler m_loadSceneDoneEvent;

	public XLoginStage() : base(GameStage.LOGIN_STAGE, EPanels.LoginPanel)
	{
	}

	public override void Enter()
	{
		XMain.instance.ui.mainPanelOperator.LoadPanel(EPanels.LoginPanel);
		base.Enter();
	}

	public override void Leave()
	{
		base.Leave();
		XMain.instance.ui.mainPanelOperator.UnLoadPanel(EPanels.LoginPanel);
		m_loadSceneDoneEvent = null;
	}

	protected override void OnSceneLoaded()
	{
		if (m_loadSceneDoneEvent != null)
		{
			m_loadSceneDoneEvent();
		}
	}
}
