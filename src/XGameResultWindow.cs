/*
 * Shows and hides the end-of-battle result panel. The player's gamepad is turned off while the
 * panel is shown and back on when it is dismissed, and m_showWindowEvent fires before the panel is
 * brought in. Both exit actions hide the window before switching the game stage.
 */
using UnityEngine;

public class XGameResultWindow : MonoBehaviour 
{
    public delegate void ShowWindowHandler();
    public event ShowWindowHandler m_showWindowEvent;

    private UIPanel _m_Panel;

    private bool _m_isWindowShow;

    public bool isWindowShow
    {
        get { return _m_isWindowShow; }
    }

	// Use this for initialization
	protected void Awake () 
    {
        _m_Panel = GetComponent<UIPanel>();
        enabled = false;
	}

    public void Show(bool enable)
    {
        if (enable)
        {
            // Without a UIPanel, Show does nothing and isWindowShow keeps its value.
            if (_m_Panel != null)
            {
                if (m_showWindowEvent != null)
                {
                    m_showWindowEvent();
                }

                XBattleRoot.instance.playerController.enableGamePad = false;
                _m_Panel.BringIn();
                _m_isWindowShow = true;
            }
        }
        else if (_m_Panel != null)
        {
            XBattleRoot.instance.playerController.enableGamePad = true;
            _m_Panel.Dismiss();
            _m_isWindowShow = false;
        }
    }

    private void BackToLobby()
    {
        Show(false);
        XMain.instance.stageManager.stage = GameStage.LOBBY_STAGE;
    }

    private void Feedback()
    {
        Show(false);
        // Opens an external feedback form in the browser, then returns to the login stage.
        Application.OpenURL("https://docs.google.com/spreadsheet/viewform?formkey=FEEDBACK_FORM_KEY#gid=0");
        XMain.instance.stageManager.stage = GameStage.LOGIN_STAGE;
    }
}
