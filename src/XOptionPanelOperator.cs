using UnityEngine;

[AddComponentMenu("ProjectX/UI/XOptionPanelOpeartor")]
public class XOptionPanelOperator : XBasePanelOperator 
{
    /// <summary>
    /// Goes through the login operator's panel manager, so the login panel must already be
    /// registered.
    /// </summary>
    public void GoToOptionScreen()
    {
        XMain.instance.ui.mainPanelOperator.loginPanelOperator.panelManager.BringIn((int)EPanels_LoginState.Option);
    }

    public void BackToLoginScreen()
    {
        XMain.instance.ui.mainPanelOperator.loginPanelOperator.panelManager.BringIn((int)EPanels_LoginState.Start);
    }
}
