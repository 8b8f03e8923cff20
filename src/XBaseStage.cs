using System.Collections;
using UnityEngine;

/// <summary>
/// A stage loads its scene behind the loading panel, then brings in its own panel.
/// </summary>
public class XBaseStage
{
	private GameStage _m_stage;
	private EPanels _m_panel;
	private bool _m_isEntered;

	public XBaseStage(GameStage stage, EPanels panel)
	{
		_m_stage = stage;
		_m_panel = panel;
	}

	/// <summary>
	/// Read from commonData at enter time, since the battle scene is chosen just before.
	/// </summary>
	private string sceneName
	{
		get
		{
			switch (_m_stage)
			{
				case GameStage.LOGIN_STAGE:
					return XMain.instance.commonData.m_loginScene;
				case GameStage.LOBBY_STAGE:
					return XMain.instance.commonData.m_lobbyScene;
				default:
					return XMain.instance.commonData.m_battleScene;
			}
		}
	}

	public virtual void Enter()
	{
		_m_isEntered = true;
		XMain.instance.StartCoroutine(LoadScene(sceneName));
	}

	public virtual void Leave()
	{
		// Stops a load still running, so it cannot bring in this stage's panel later.
		_m_isEntered = false;
	}

	protected virtual void OnSceneLoaded()
	{
	}

	private IEnumerator LoadScene(string scene)
	{
		XMainPanelOperator mainPanelOperator = XMain.instance.ui.mainPanelOperator;
		mainPanelOperator.BringInPanelImmediate(EPanels.LoadingPanel);

		AsyncOperation op = Application.LoadLevelAsync(scene);
		while (!op.isDone)
		{
			mainPanelOperator.loadingPanelOperator.loadingBar.Value = op.progress;
			yield return null;

			if (!_m_isEntered)
			{
				yield break;
			}
		}
		mainPanelOperator.loadingPanelOperator.loadingBar.Value = 1;

		OnSceneLoaded();

		mainPanelOperator.BringInPanel(_m_panel);
	}
}
