/*
 * Acts as the root of the UI panels and holds the shared message box and each per-state panel
 * operator. Panel operators register by assigning themselves to a property here. The setter gives
 * the operator's parent panel its EPanels index by name and then runs that state's init delegates,
 * so code that needs the operator can wait for it. Awake indexes the panels that are direct
 * children in the same way. LoadPanel and UnLoadPanel create and destroy the login panel from
 * Resources, and the BringIn overloads pass an index on to the panel manager.
 */
using UnityEngine;

[AddComponentMenu("ProjectX/UI/XMainPanelOperator")]
public class XMainPanelOperator : XBasePanelOperator {

    /// <summary>
    /// Parameterless callbacks run each time the matching operator property is assigned.
    /// </summary>
    public delegate void InitLoginPanelOpeartor();
    public delegate void InitLobbyPanelOperator();
    public delegate void InitBattlePanelOperator();
   
    XMessageBox _m_messageBox;

    /// <summary>
    /// Multicast: every delegate added through the Add methods runs on each assignment.
    /// </summary>
    InitLoginPanelOpeartor _m_initLoginPanelOperator;
    InitLobbyPanelOperator _m_initLobbyPanelOperator;
    InitBattlePanelOperator _m_initBattlePanelOperator;

    XLoginPanelOpeartor _m_loginPanelOperator;
    XLobbyPanelOperator _m_lobbyPanelOperator;
    XBattlePanelOpeartor _m_battlePanelOperator;
    XLoadingPanelOperator _m_loadingPanelOperator;

    //////////////////////////////////////////////////////////////////////////
    //Public functions
    //////////////////////////////////////////////////////////////////////////
    public XMessageBox messageBox
    {
        // Found once in Awake, including while the box object is inactive.
        get { return _m_messageBox; }
    }

    //////////////////////////////////////////////////////////////////////////
    public XLoginPanelOpeartor loginPanelOperator
    {
        get
        {
            return _m_loginPanelOperator;
        }
        set
        {
            _m_loginPanelOperator = value;
            // The parent panel's name selects its index; names with "(Clone)" from LoadPanel are
            // matched too.
            SetupPanelIndex(_m_loginPanelOperator.parentPanel.name, _m_loginPanelOperator.parentPanel);

            // Null when nothing has subscribed.
            if (_m_initLoginPanelOperator != null)
            {
                _m_initLoginPanelOperator();
            }
        }
    }
    public XLobbyPanelOperator lobbyPanelOperator
    {
        get
        {
            return _m_lobbyPanelOperator;
        }
        set
        {
            _m_lobbyPanelOperator = value;
            SetupPanelIndex(_m_lobbyPanelOperator.parentPanel.name, _m_lobbyPanelOperator.parentPanel);

            if (_m_initLobbyPanelOperator != null)
            {
                _m_initLobbyPanelOperator();
            }
        }
    }
    public XBattlePanelOpeartor battlePanelOperator
    {
        get
        {
            return _m_battlePanelOperator;
        }
        set
        {
            _m_battlePanelOperator = value;
            SetupPanelIndex(_m_battlePanelOperator.parentPanel.name, _m_battlePanelOperator.parentPanel);

            if (_m_initBattlePanelOperator != null)
            {
                _m_initBattlePanelOperator();
            }
        }
    }
    public XLoadingPanelOperator loadingPanelOperator
    {
        get
        {
            return _m_loadingPanelOperator;
        }
        set
        {
            _m_loadingPanelOperator = value;
            // The loading operator has no init delegate; it is only indexed.
            SetupPanelIndex(_m_loadingPanelOperator.parentPanel.name, _m_loadingPanelOperator.parentPanel);
        }
    }

    public EPanels currentPanel
    {
        get
        {
            // -1 is read as no panel. Any other value is cast directly, which relies on panel
            // indices being EPanels values as SetupPanelIndex gives them.
            int index = currentPanelIndex;

            if (index == -1)
            {
                return EPanels.NONEPanel;
            }
            else
            {
                return (EPanels)index;
            }
        }
    }

    public bool LoadPanel(EPanels panel)
    {
        // Only LoginPanel has an asset path; every other value returns false and creates nothing.
        string assetPath = string.Empty;

        switch (panel)
        {
            case EPanels.LoginPanel:
                assetPath = XResourcePaths.m_panel + "LoginPanel";
                break;
            default:
                break;
        }

        if (assetPath != string.Empty)
        {
            // Instantiate names the copy "LoginPanel(Clone)", a name SetupPanelIndex accepts.
            GameObject go = (GameObject)Instantiate(Resources.Load(assetPath));
            UIPanel panelAsset = go.GetComponent<UIPanel>();
            // The panel is parented under this object at its origin before the manager takes it
            // in.
            panelAsset.transform.parent = transform;
            panelAsset.transform.localPosition = Vector3.zero;
            panelManager.AddChild(panelAsset.gameObject);
            return true;
        }

        return false;
    }

    public void UnLoadPanel(EPanels panel)
    {
        UIPanel panelAsset = null;

        switch (panel)
        {
            case EPanels.LoginPanel:
                // Uses whichever login operator last registered; with none registered nothing is
                // removed.
                if (loginPanelOperator != null)
                {
                    panelAsset = loginPanelOperator.parentPanel;
                }
                break;
            default:
                break;
        }

        if (panelAsset != null)
        {
            // Taken out of the manager before it is destroyed.
            panelManager.RemoveChild(panelAsset.gameObject);
            Destroy(panelAsset.gameObject);
        }
    }

    /// <summary>
    /// Enum overloads cast to int and use the int overloads.
    /// </summary>
    public void BringInPanel(EPanels panel)
    {
        BringInPanel((int)panel);
    }
    public void BringInPanelImmediate(EPanels panel)
    {
        BringInPanelImmediate((int)panel);
    }
    public void BringInPanel(int index)
    {
        _m_panelManager.BringIn(index);
    }
    public void BringInPanelImmediate(int index)
    {
        _m_panelManager.BringInImmediate(index);
    }

    //////////////////////////////////////////////////////////////////////////
    public void AddInitLoginPanelOperatorDelegate(InitLoginPanelOpeartor op)
    {
        // Delegates are combined, so adding the same one twice makes it run twice.
        _m_initLoginPanelOperator += op;
    }
    public void RemoveInitLoginPanelOperatorDelegate(InitLoginPanelOpeartor op)
    {
        _m_initLoginPanelOperator -= op;
    }

    public void AddInitLobbyPanelOperatorDelegate(InitLobbyPanelOperator op)
    {
        _m_initLobbyPanelOperator += op;
    }
    public void RemoveInitLobbyPanelOperatorDelegate(InitLobbyPanelOperator op)
    {
        _m_initLobbyPanelOperator -= op;
    }

    public void AddInitBattlePanelOperatorDelegate(InitBattlePanelOperator op)
    {
        _m_initBattlePanelOperator += op;
    }
    public void RemoveInitBattlePanelOperatorDelegate(InitBattlePanelOperator op)
    {
        _m_initBattlePanelOperator -= op;
    }

    //////////////////////////////////////////////////////////////////////////
    //MONO BEHAVIOUR METHOD
    //////////////////////////////////////////////////////////////////////////
    protected override void Awake()
    {
        base.Awake();

        // Takes the first XMessageBox among children, inactive ones included; if there is none,
        // indexing [0] throws.
        _m_messageBox = GetComponentsInChildren<XMessageBox>(true)[0];

        UIPanel[] panels = GetComponentsInChildren<UIPanel>(true);

        foreach (UIPanel panel in panels)
        {
            // Only direct children are indexed, so panels nested deeper keep their existing index.
            if (panel.transform.parent == transform)
            {               
                SetupPanelIndex(panel.name, panel);
            }
        }
    }

    /// <summary>
    /// Maps each known panel name, with or without "(Clone)", to its EPanels value; any other name
    /// is logged and the panel's index stays as it was.
    /// </summary>
    void SetupPanelIndex(string name, UIPanel panel)
    {
        if (name == "BattlePanel" || name == "BattlePanel(Clone)")
        {
            panel.index = (int)EPanels.BattlePanel;
        }
        else if (name == "LoadingPanel" || name == "LoadingPanel(Clone)")
        {            
            panel.index = (int)EPanels.LoadingPanel;            
        }
        else if (name == "LobbyPanel" || name == "LobbyPanel(Clone)")
        {
            panel.index = (int)EPanels.LobbyPanel;            
        }
        else if (name == "LoginPanel" || name == "LoginPanel(Clone)")
        {            
            panel.index = (int)EPanels.LoginPanel;
        }
        else if (name == "LogoPanel" || name == "LogoPanel(Clone)")
        {            
            panel.index = (int)EPanels.LogoPanel;
        }
        else
        {
            XDebug.LogError("XMainPanelOperator::SetupIndex: non-match any name of panel!!");
        }
    }
}
