/*
 * A base for panel scripts: Awake caches the UIPanelManager and UIPanel on the same object, and
 * currentPanelIndex reports the index of the panel the manager shows. Subclasses that override
 * Awake must call base.Awake, or the manager stays null and currentPanelIndex throws.
 */
using UnityEngine;

public class XBasePanelOperator : MonoBehaviour 
{
    protected UIPanelManager _m_panelManager;

    private UIPanel _m_parentPanel;

    public UIPanelManager panelManager
    {
        get { return _m_panelManager; }
    }

    public UIPanel parentPanel
    {
        get { return _m_parentPanel; }
    }

    /// <summary>
    /// -1 when the manager shows no panel.
    /// </summary>
    public int currentPanelIndex
    {
        get
        {
            if (_m_panelManager.CurrentPanel == null)
            {
                return -1;
            }
            return _m_panelManager.CurrentPanel.index;
        }
    }

    protected virtual void Awake()
    {
        _m_panelManager = GetComponent<UIPanelManager>();
        _m_parentPanel = GetComponent<UIPanel>();
    }
}
