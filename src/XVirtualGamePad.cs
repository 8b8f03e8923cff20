using UnityEngine;

/// <summary>
/// Collects the input of its buttons and direction pads into one state per button type and the
/// pad's direction. The per-frame flags are cleared at the end of each frame.
/// </summary>
public class XVirtualGamePad : MonoBehaviour
{
    public XPanelContainer[] m_panelContainers;

    private XButtonState[] _m_buttonStates = new XButtonState[(int)XGamePadButtonType.NON];

    private Vector3 _m_direction = Vector3.zero;

    private bool _m_pause;

    public Vector3 direction
    {
        get { return _m_direction; }
    }

    /// <summary>
    /// Input is ignored while set.
    /// </summary>
    public bool Pause
    {
        get { return _m_pause; }
        set { _m_pause = value; }
    }

    public XButtonState GetButtonState(XGamePadButtonType type)
    {
        return _m_buttonStates[(int)type];
    }

    public void ShowPauseBut(bool show)
    {
        foreach (XPanelContainer container in m_panelContainers)
        {
            foreach (XButton button in container.m_buttons)
            {
                if (button.m_gamePadType == XGamePadButtonType.MENU)
                {
                    button.gameObject.active = show;
                }
            }
        }
    }

    protected void Awake()
    {
        for (int i = 0; i < _m_buttonStates.Length; ++i)
        {
            _m_buttonStates[i] = new XButtonState();
        }
    }

    protected void Start()
    {
        foreach (XPanelContainer container in m_panelContainers)
        {
            foreach (XButton button in container.m_buttons)
            {
                button.AddInputDelegate(InputHandler);
            }
            foreach (XDirectionPad pad in container.m_directionPads)
            {
                pad.AddInputDelegate(InputHandler);
            }
        }
    }

    protected void Update()
    {
        foreach (XButtonState state in _m_buttonStates)
        {
            state.m_hold = state.m_checkHold;
        }
    }

    protected void LateUpdate()
    {
        foreach (XButtonState state in _m_buttonStates)
        {
            state.Clear();
        }
    }

    void InputHandler(XBaseButton sender, ref POINTER_INFO ptr)
    {
        if (_m_pause)
        {
            return;
        }

        if (sender.m_gamePadType == XGamePadButtonType.DIRECTION_PAD)
        {
            // The pad already gives zero on release.
            _m_direction = ptr.inputDelta;
        }

        XButtonState state = GetButtonState(sender.m_gamePadType);

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            state.m_down = true;
            state.m_checkHold = true;
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            state.m_up = true;
            state.m_checkHold = false;
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // A tap is a release on the button, so it also ends the hold.
            state.m_down = true;
            state.m_up = true;
            state.m_checkHold = false;
        }
    }
}
