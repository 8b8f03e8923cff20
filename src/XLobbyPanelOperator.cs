/*
 * Lobby screen that switches sub-panels through the base class's panel manager: index 0 is the
 * scene view and index 1 the character properties. It registers itself with the main panel
 * operator and keeps its money label in step with the cost-money event.
 */
using UnityEngine;

[AddComponentMenu("ProjectX/UI/XLobbyPanelOperator")]
public class XLobbyPanelOperator : XBasePanelOperator 
{
    public XCharLoader m_charLoader;
    public GameObject m_PlayButton;
    
    public SpriteText m_Money;
    
    private XCharPropPanelOperator m_CharPropPanel;

    public void ToBattleStage()
    {
        // The characters are unloaded and the battle scene name is set before the stage switch.
        m_charLoader.UnLoadChars();
        XMain.instance.commonData.m_battleScene = "Prototype";
        XMain.instance.stageManager.stage = GameStage.BATTLE_STAGE;
    }

    public void BackToLogin()
    {
        XMain.instance.stageManager.stage = GameStage.LOGIN_STAGE;
    }

    public void BackToScene()
    {
        _m_panelManager.BringIn(0);
    }

    public void gotoCharProp()
    {
        _m_panelManager.BringIn(1);
        // OnBringIn loads the slot's character first, then ShowSelectedChar displays it.
        m_CharPropPanel.OnBringIn();

        int index = XMain.instance.commonData.m_currentSlotDataIndex;

        m_charLoader.ShowSelectedChar(index);
    }

    protected override void Awake()
    {
        base.Awake();
        XMain.instance.ui.mainPanelOperator.lobbyPanelOperator = this;
        XMain.instance.commonData.m_costMoneyEvent += CostMoneyHandler;
        m_Money.Text = XMain.instance.commonData.totalMoney.ToString();
        // The first XCharPropPanelOperator among the children; gotoCharProp needs it.
        m_CharPropPanel = GetComponentInChildren<XCharPropPanelOperator>();
    }

    protected void OnDestroy()
    {
        XMain.instance.commonData.m_costMoneyEvent -= CostMoneyHandler;
    }

    protected void OnEnable()
    {
        _m_panelManager.BringIn(0);
    }

    private void CostMoneyHandler(int totalMoney)
    {
        m_Money.Text = XMain.instance.commonData.totalMoney.ToString();
    }
}
