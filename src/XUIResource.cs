/*
 * XButtonState holds one button's input flags; Clear resets hold, down and up but not m_checkHold.
 * IsHold returns m_checkHold, not m_hold. XPanelContainer groups buttons and direction pads under
 * a tag.
 */
using UnityEngine;

public class XButtonState
{
    public bool m_hold;
    public bool m_down;
    public bool m_up;
    public bool m_checkHold;

    public XButtonState()
    {
        // m_checkHold is left at false, its default, by this call.
        Clear();
    }

    public void Clear()
    {
        m_hold = false;
        m_down = false;
        m_up = false;
    }

    public bool IsHold()
    {
        return m_checkHold;
    }
}

[System.Serializable]
public class XPanelContainer
{
    public XButton[] m_buttons;

    public XDirectionPad[] m_directionPads;

    public string m_tag = string.Empty;
}
