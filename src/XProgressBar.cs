/*
 * Bar over a unit, fed with current and maximum values through ChangeValueCallback. show turns the
 * whole object on or off. showFlag turns only the child sprite on or off. Update turns the bar
 * component on or off to follow the HP setting.
 */
using UnityEngine;

[RequireComponent(typeof(XFaceToCamera))]
[RequireComponent(typeof(UIProgressBar))]
public class XProgressBar : MonoBehaviour {
    PackedSprite _m_sprite;
    UIProgressBar _m_progressBar;
    
    bool _m_showFlag;
    bool _m_show = true;

    //////////////////////////////////////////////////////////////////////////
    //Public variable
    //////////////////////////////////////////////////////////////////////////
    public bool show
    {
        get { return _m_show; }
        set
        {
            _m_show = value;
            gameObject.SetActiveRecursively(_m_show);
        }
    }
    public bool showFlag
    {
        get { return _m_showFlag; }
        set 
        {
            _m_showFlag = value;  

            if(_m_showFlag)
            {
                // Only the child sprite changes; the bar itself stays as it is.
                _m_sprite.gameObject.active = true;
            }
            else
            {
                _m_sprite.gameObject.active = false;
            }
        }
    }
    //////////////////////////////////////////////////////////////////////////
    //Public functions
    //////////////////////////////////////////////////////////////////////////
    public void ChangeValueCallback(XUnit sender, int current, int max)
    {
        // The float cast keeps the fraction: 30 of 120 gives 0.25, where integer division would
        // give 0. A max of 0 gives infinity or NaN.
        _m_progressBar.Value = (float)current/max;
    }

    //////////////////////////////////////////////////////////////////////////
    //MONO BEHAVIOUR METHOD
    //////////////////////////////////////////////////////////////////////////
    protected void Awake()
    {
        _m_sprite = GetComponentInChildren<PackedSprite>();
        _m_progressBar = GetComponentInChildren<UIProgressBar>();

        // The sprite starts hidden.
        showFlag = false;
    }

    protected void Update()
    {
        // The bar is on this object, so it is hidden by disabling it: deactivating the object would
        // stop this Update and the bar could never come back.
        if (XMain.instance.m_setting.m_showHPProgress)
        {
            if (!_m_progressBar.enabled)
            {
                _m_progressBar.enabled = true;
            }
        }
        else
        {
            if (_m_progressBar.enabled)
            {
                _m_progressBar.enabled = false;
            }
        }
    }

    protected void OnEnable()
    {
        // SetActiveRecursively(true) from show turns the sprite back on, so the stored flag is
        // applied again on enable.
        showFlag = showFlag;
    }
}
