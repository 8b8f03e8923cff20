using UnityEngine;

/// <summary>
/// A UIButton with switchable icons and a label that m_hideText hides.
/// </summary>
[RequireComponent(typeof(UIButton))]
[AddComponentMenu("ProjectX/UI/XButton")]
public class XButton : XBaseButton
{
    public PackedSprite[] m_icons;

    public bool m_hideText;

    private UIButton _m_button;

    private SpriteText _m_text;

    public string text
    {
        get { return _m_text.Text; }
        set
        {
            _m_text.Text = value;
            _m_text.gameObject.active = !m_hideText;
        }
    }

    /// <summary>
    /// Shows icon index and hides the others.
    /// </summary>
    public void SwitchIcon(int index)
    {
        for (int i = 0; i < m_icons.Length; ++i)
        {
            m_icons[i].gameObject.active = (i == index);
        }
        _m_text.gameObject.active = !m_hideText;
    }

    protected void Awake()
    {
        _m_button = GetComponent<UIButton>();
        _m_button.AddInputDelegate(InputControlButtonDelegate);
        _m_text = GetComponentInChildren<SpriteText>();
    }
}
