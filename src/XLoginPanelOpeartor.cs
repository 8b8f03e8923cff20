/*
 * Runs the save-slot part of the login screen. Each slot button goes through SetupDataSlot, which
 * moves the selection frame onto that button and then acts on the slot's state. A USED slot
 * becomes the current slot and the character board switches to select mode. An EMPTY slot becomes
 * current and the board switches to create mode. A LOCKED slot opens the shared message box, and
 * UnLock later reads _m_TargetSlotID to know which slot the answer is for. Create, clear and
 * unlock first change a slot's state and then run SetupDataSlot again, so the board follows the
 * new state.
 */
using UnityEngine;

[AddComponentMenu("ProjectX/UI/XLoginPanelOpeartor")]
public class XLoginPanelOpeartor : XBasePanelOperator
{
    public XSlotButtonSet[] m_slotButSet;
    public SpriteText m_Money;
    public XStartPanelOperator m_StartPanel;
    public GameObject SelectFrame;

    /// <summary>
    /// Child board found in Awake; SetupDataSlot and LoadSceneDone use it without a null check.
    /// </summary>
    XCharBoardOperator _m_CharBoardOP;
    /// <summary>
    /// Last slot passed to SetupDataSlot, including locked slots; UnLock reads it because the
    /// message box callback carries no index.
    /// </summary>
    int _m_TargetSlotID;
    XCharLoader _m_CharLoader;

    string deleteChar = "Are you sure to delete this profile?";
    string unlockSlot =  "Cost 100000 to Play or not";
    public void ShowClearCharBox()
    {
        // ButtonCheck is registered before the text is set; the box adds the callback to any
        // already registered.
        XMain.instance.ui.mainPanelOperator.messageBox.Show(true, ButtonCheck);
        XMain.instance.ui.mainPanelOperator.messageBox.message = deleteChar;        
    }

    /// <summary>
    /// Fixed-index handlers for the slot buttons; SetupDataSlot indexes m_slotButSet before it
    /// checks the data slot, so these indices must be within the array.
    /// </summary>
    public void TriggerSlot0()
    {
        SetupDataSlot(0);
    }
    public void TriggerSlot1()
    {
        SetupDataSlot(1);
    }
    public void TriggerSlot2()
    {
        SetupDataSlot(2);
    }
    public void TriggerSlot3()
    {
        SetupDataSlot(3);
    }

    public void BackToLoginScreen()
    {
        panelManager.BringIn((int)EPanels_LoginState.Start);
        m_StartPanel.ShowStartButton();
    }

    /// <summary>
    /// Dismisses the panel and starts the battle stage on the "Prototype" scene; no slot screen is
    /// brought in here.
    /// </summary>
    public void GoToDataSlotScreen()
    {        
        panelManager.DismissImmediate();
        XMain.instance.commonData.m_battleScene = "Prototype";
        XMain.instance.stageManager.stage = GameStage.BATTLE_STAGE;        
    }

    public void GoToOptionScreen()
    {
        panelManager.BringIn((int)EPanels_LoginState.Option);
    }
    public void BackToOption()
    {
        panelManager.BringIn((int)EPanels_LoginState.Option);
    }
    public void GoToCredits()
    {
        panelManager.BringIn((int)EPanels_LoginState.Credits);
    }

    public void CreateChar()
    {

        int currentIndex = XMain.instance.commonData.m_currentSlotDataIndex;
        XMain.instance.commonData.ResetCurrentSlot();
        XDataSlot dataSlot = XMain.instance.commonData.GetDataSlot(currentIndex);
        
        // Marked USED before SetupDataSlot, so that call takes the USED branch: the slot becomes
        // current and the board enters select mode.
        dataSlot.m_state = XDataSlot.State.USED;
        
        SetupDataSlot(currentIndex);
    
        // Refreshes the slot's button from the changed data.
        m_slotButSet[currentIndex].SetButton(dataSlot);
    }
    public void ClearChar()
    {

        int currentIndex = XMain.instance.commonData.m_currentSlotDataIndex;
        XDataSlot dataSlot = XMain.instance.commonData.GetDataSlot(currentIndex);
        
        if (dataSlot != null)
        {
            // Set to EMPTY first, so SetupDataSlot takes the EMPTY branch and the board goes back
            // to create mode for this slot.
            dataSlot.m_state = XDataSlot.State.EMPTY;
            
            SetupDataSlot(currentIndex);

            m_slotButSet[currentIndex].SetButton(dataSlot);
        }
    }

    public void NextStage()
    {
        XMain.instance.stageManager.stage = GameStage.LOBBY_STAGE;
    }

    //////////////////////////////////////////////////////////////////////////
    
    protected override void Awake()
    {
        base.Awake();

        // Assigning this property runs the setter in XMainPanelOperator, which indexes this panel
        // and runs any waiting login init delegates.
        XMain.instance.ui.mainPanelOperator.loginPanelOperator = this;

        _m_CharBoardOP = GetComponentInChildren<XCharBoardOperator>();
        // Keeps the money label in step with later spending.
        XMain.instance.commonData.m_costMoneyEvent += CostMoneyHandler;
        m_Money.Text = XMain.instance.commonData.totalMoney.ToString();
        
        XLoginStage loginStage = (XLoginStage)XMain.instance.stageManager.GetStage(GameStage.LOGIN_STAGE);
        // LoadSceneDone positions the character camera once the login scene has loaded.
        loginStage.m_loadSceneDoneEvent += LoadSceneDone;
    }

    protected void OnDestroy()
    {
        XMain.instance.commonData.m_costMoneyEvent -= CostMoneyHandler;
    }

    /// <summary>
    /// Each time the panel is enabled it returns to the start page and refreshes every slot button from
    /// the saved slot data.
    /// </summary>
    protected void OnEnable()
    {
        panelManager.BringInImmediate((int)EPanels_LoginState.Start);

        for (int i = 0; i < m_slotButSet.Length; ++i)
        {
            XDataSlot dataSlot = XMain.instance.commonData.GetDataSlot(i);

            if (dataSlot != null)
            {
                m_slotButSet[i].SetButton(dataSlot);
            }
            else
            {
                XDebug.LogError("XLoginPanelOpeartor::OnEnable: This slot " + i + " is out of range!!");
            }
        }
        
    }



    //////////////////////////////////////////////////////////////////////////

    void CostMoneyHandler(int totalMoney)
    {
        // The event's argument is not used; the label is read again from commonData.totalMoney.
        m_Money.Text = XMain.instance.commonData.totalMoney.ToString();
    }

    void SetupDataSlot(int index)
    {
        _m_TargetSlotID = index;
   
        // The frame is put on the chosen button and moved 10 units along negative z from it.
        SelectFrame.transform.position = m_slotButSet[index].m_slotBut.gameObject.transform.position + new Vector3(0, 0, -10); 
                                                                                             
        XDataSlot dataSlot = XMain.instance.commonData.GetDataSlot(index);
 
        if (dataSlot != null)
        {
            
            if (dataSlot.m_state == XDataSlot.State.USED)
            {
                XMain.instance.commonData.SetCurrentDataSlot(index);
                _m_CharBoardOP.SelectCharMode(); 
              
            }
            else if (dataSlot.m_state == XDataSlot.State.LOCKED)
            {
                // A locked slot is not made current here; UnLock does that later through
                // SetupDataSlot if the player agrees.
                XMain.instance.ui.mainPanelOperator.messageBox.Show(true, UnLock);
                XMain.instance.ui.mainPanelOperator.messageBox.message = unlockSlot;
                
            }
            else if (dataSlot.m_state == XDataSlot.State.EMPTY)
            {
                XMain.instance.commonData.SetCurrentDataSlot(index);
        
                _m_CharBoardOP.CreateCharMode();
        
            }
        }
        else
        {
            XDebug.LogError("XLoginPanelOpeartor::SetupDataSlot: This slot " + index + " is out of range!!");
        }
    }

    /// <summary>
    /// Yes clears the current slot; either answer hides the box.
    /// </summary>
    void ButtonCheck(bool ok)
    {
        if (ok)
        {
            ClearChar();
        }
        XMain.instance.ui.mainPanelOperator.messageBox.Show(false, null);
    }

    void UnLock(bool ok)
    {
        if (ok)
        {
            XDataSlot dataSlot = XMain.instance.commonData.GetDataSlot(_m_TargetSlotID);
            // LOCKED becomes EMPTY, so the SetupDataSlot call after it makes the slot current and
            // puts the board in create mode.
            dataSlot.m_state = XDataSlot.State.EMPTY;
            SetupDataSlot(_m_TargetSlotID);
            m_slotButSet[_m_TargetSlotID].SetButton(dataSlot);
        }

        XMain.instance.ui.mainPanelOperator.messageBox.Show(false, null);
    }

    void LoadSceneDone()
    {
        // The first list item's width and height set the size the character camera is set up for.
        UIListItem uiListItem = _m_CharBoardOP.m_ListItems[0].GetComponent<UIListItem>();

        _m_CharBoardOP.m_charLoader.m_camera = XLoginRoot.instance.GetComponentInChildren<Camera>();
        // Local position (0, 1080, -250) for the camera taken from the login root.
        _m_CharBoardOP.m_charLoader.m_camera.transform.localPosition = new Vector3(0, 1080, -250);
        _m_CharBoardOP.m_charLoader.SetUpCamera(_m_CharBoardOP.gameObject.transform.localPosition, uiListItem.width, uiListItem.height);        
    }
}
