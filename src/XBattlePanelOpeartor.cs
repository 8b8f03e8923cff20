/*
 * On Awake it finds the XHUD below it and registers itself with the main panel operator, so
 * XMain.instance must already be set.
 */
using UnityEngine;

[AddComponentMenu("ProjectX/UI/XBattlePanelOpeartor")]
public class XBattlePanelOpeartor : XBasePanelOperator 
{
    private XHUD _m_hud;

    public XHUD hud
    {
        get { return _m_hud; }
    }

    protected override void Awake()
    {
        base.Awake();
        _m_hud = GetComponentInChildren<XHUD>();
        XMain.instance.ui.mainPanelOperator.battlePanelOperator = this;
    }
}
