/*
 * A yes/no dialog shared by the UI. Show(true, callback) activates the box and adds the callback.
 * OnOK and OnNO pass true or false to the callbacks and then hide the box, and hiding drops all
 * callbacks. Callers set message after Show, so the text goes into the SpriteText found in Awake.
 */
using UnityEngine;

public class XMessageBox : MonoBehaviour {

    //////////////////////////////////////////////////////////////////////////
    //Public variable
    //////////////////////////////////////////////////////////////////////////
    public string message
    {
        get { return _m_message.Text; }
        // Writes straight into the child SpriteText, which Awake must have found first.
        set { _m_message.Text = value; }
    }

    public delegate void ButtonCheck(bool ok);
    ButtonCheck _m_buttonCheck; 

    //////////////////////////////////////////////////////////////////////////
    //Private variable
    //////////////////////////////////////////////////////////////////////////

    UIButton _m_background;
    XButton _m_OK;
    XButton _m_NO;
    SpriteText _m_message;


    //////////////////////////////////////////////////////////////////////////
    //Public functions
    //////////////////////////////////////////////////////////////////////////
    public void Show(bool enable, ButtonCheck del)
    {
        if (enable)
        {
            gameObject.SetActiveRecursively(true);
            // Callbacks add up: two Show(true) calls without a hide in between make both callbacks
            // run on one answer.
            _m_buttonCheck += del;
        }
        else
        {
            gameObject.SetActiveRecursively(false);
            // Hiding drops every callback, so a later answer calls only newly registered ones.
            _m_buttonCheck = null;
        }
    }


    //////////////////////////////////////////////////////////////////////////
    //Private functions
    //////////////////////////////////////////////////////////////////////////
    void OnNO()
    {
        if (_m_buttonCheck != null)
        {
            _m_buttonCheck(false);
        }
        
        // Hides the box even when the callback did not hide it.
        Show(false, null);
    }

    void OnOK()
    {
        if (_m_buttonCheck != null)
        {
            _m_buttonCheck(true);
        }

        Show(false, null);
    }

    //////////////////////////////////////////////////////////////////////////
    //MONO BEHAVIOUR METHOD
    //////////////////////////////////////////////////////////////////////////
    protected void Awake()
    {
        // Children are found by object name; only active children are searched.
        UIButton[] buttons = GetComponentsInChildren<UIButton>();

        foreach (UIButton button in buttons)
        {
            if (button.name == "BGPlane")
            {
                _m_background = button;
            }
        }

        XButton[] xButtons = GetComponentsInChildren<XButton>();

        foreach (XButton button in xButtons)
        {
            if (button.name == "NoButton")
            {
                _m_NO = button;
            }
            else if (button.name == "YesButton")
            {
                _m_OK = button;
            }
        }

        // The first SpriteText under the box holds the message text.
        _m_message = GetComponentInChildren<SpriteText>();
    }

    protected void OnEnable()
    {
    }
}
