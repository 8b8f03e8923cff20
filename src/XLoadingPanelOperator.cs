/*
 * Loading screen panel. Awake finds the child sprite and progress bar and registers itself with
 * the main panel operator so others can reach them. The bar resets to zero every time the panel is
 * enabled.
 */
using UnityEngine;

[AddComponentMenu("ProjectX/UI/XLoadingPanelOperator")]
public class XLoadingPanelOperator : XBasePanelOperator 
{
    private PackedSprite _m_loadingSprite;

    private UIProgressBar _m_progressBar;

    public PackedSprite loadingSprite
    {
        get { return _m_loadingSprite; }
    }

    public UIProgressBar loadingBar
    {
        get { return _m_progressBar; }
    }

    protected override void Awake()
    {
        base.Awake();
        _m_loadingSprite = GetComponentInChildren<PackedSprite>();
        _m_progressBar = GetComponentInChildren<UIProgressBar>();
        XMain.instance.ui.mainPanelOperator.loadingPanelOperator = this;
    }

    protected void OnEnable()
    {
        loadingBar.Value = 0;
    }
}
