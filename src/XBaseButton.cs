using UnityEngine;

/// <summary>
/// Passes its button's pointer events on to the delegates added to it, with itself as sender.
/// </summary>
public class XBaseButton : MonoBehaviour
{
    public delegate void XInputDelegate(XBaseButton sender, ref POINTER_INFO ptr);

    public XGamePadButtonType m_gamePadType = XGamePadButtonType.NON;

    protected XInputDelegate _m_inputDelegate;

    public void AddInputDelegate(XInputDelegate del)
    {
        _m_inputDelegate += del;
    }

    protected virtual void InputControlButtonDelegate(ref POINTER_INFO ptr)
    {
        if (_m_inputDelegate != null)
        {
            _m_inputDelegate(this, ref ptr);
        }
    }
}
