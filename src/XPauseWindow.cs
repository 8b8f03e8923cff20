/*
 * Pause menu during battle. Show(true) hides the game pad's pause button, brings in the panel,
 * sets Time.timeScale to 0, pauses the pad and raises m_onWindowIsShowEvent. Resume undoes each of
 * these steps. Menu asks for confirmation and then goes back to the login stage. Options swaps to
 * the help window and shows the pause window again when help closes.
 */
using UnityEngine;

public class XPauseWindow : MonoBehaviour
{
    public delegate void OnWindowIsShowedHandler();
    public event OnWindowIsShowedHandler m_onWindowIsShowEvent;

    UIPanel _m_panel;

    /// <summary>
    /// Local position saved when enabled and put back when disabled.
    /// </summary>
    Vector3 _m_initLPos = Vector3.zero; 


    public void Show(bool enable)
    {
        if (enable)
        {
            XMain.instance.ui.mainPanelOperator.battlePanelOperator.hud.virtualGamePad.ShowPauseBut(false);
            _m_panel.BringIn();
            // Time stops here; only Resume or a confirmed Menu sets it back to 1.
            Time.timeScale = 0;

            XMain.instance.ui.mainPanelOperator.battlePanelOperator.hud.virtualGamePad.Pause = true;

            if (m_onWindowIsShowEvent != null)
            {
                m_onWindowIsShowEvent();
            }
        }
        else
        {
            // Only the panel is dismissed; time and the pad stay paused, as they do while the help
            // window is open.
            _m_panel.Dismiss();
        }
    }

    public void OnMenuClick()
    {
        XMain.instance.ui.mainPanelOperator.messageBox.Show(true, CheckMenuBut);
        // CheckMenuBut is registered before the text is set.
        XMain.instance.ui.mainPanelOperator.messageBox.message = "Are you sure?";
    }

    public void OnOptionsClick()
    {
        Show(false);
        XMain.instance.ui.mainPanelOperator.battlePanelOperator.hud.helpWindow.Show(true);
        // OnHelpClose calls Show(true), which pauses again and raises the show event again.
        XMain.instance.ui.mainPanelOperator.battlePanelOperator.hud.helpWindow.SetTemplateOnCloseDelegate(OnHelpClose);
    }

    public void OnResumeClick()
    {
        Time.timeScale = 1;
        _m_panel.Dismiss();

        XHUD hud = XMain.instance.ui.mainPanelOperator.battlePanelOperator.hud;

        hud.virtualGamePad.ShowPauseBut(true);

        hud.virtualGamePad.Pause = false;
    }

    protected void Awake()
    {
        _m_panel = gameObject.GetComponent<UIPanel>();
    }

    protected void OnEnable()
    {
        _m_initLPos = transform.localPosition;
    }

    protected void OnDisable()
    {
        transform.localPosition = _m_initLPos;
    }

    void CheckMenuBut(bool ok)
    {
        if(ok)
        {
            XMain.instance.ui.mainPanelOperator.battlePanelOperator.hud.virtualGamePad.Pause = false;
            // Time and the pad are restored before the stage change, so the login stage starts at
            // normal speed.
            Time.timeScale = 1;
            XMain.instance.stageManager.stage = GameStage.LOGIN_STAGE;
        }
    }

    void OnHelpClose()
    {
        Show(true);
    }
}
