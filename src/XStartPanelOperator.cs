/*
 * Title-screen start button and exit dialog. While enabled, a coroutine switches the button's
 * alpha between 0 and 1 every 0.8 seconds. OnEnable first sets alpha to 1, so the button always
 * starts visible. The exit box opens a feedback page and quits on yes, or just hides on no.
 */
using UnityEngine;
using System.Collections;

public class XStartPanelOperator : MonoBehaviour 
{
    public UIButton m_StartButton;
    string exitGame = "Are you sure you want\nto exit KungFuGo?\n(Please, give some feedback for us.)";

    public void ShowStartButton()
    {
        // Turns on only the button's object; the flashing coroutine runs while this component is
        // enabled.
        m_StartButton.gameObject.active = true;
    }
    public void HideStartButton()
    {
        m_StartButton.gameObject.active = false;
    }

    public void ShowExitBox()
    {
        XMain.instance.ui.mainPanelOperator.messageBox.Show(true, ButtonCheck);
        XMain.instance.ui.mainPanelOperator.messageBox.message = exitGame;
    }

    void ButtonCheck(bool ok)
    {
        if (ok)
        {
            // The page opens before Quit is called.
            Application.OpenURL("https://docs.google.com/spreadsheet/viewform?formkey=FEEDBACK_FORM_KEY#gid=0");
            Application.Quit();
        }           
        else
        {
            XMain.instance.ui.mainPanelOperator.messageBox.Show(false, null);
        }           
    }

    protected void OnEnable()
    {
        if (m_StartButton != null)
        {            
            Color c = m_StartButton.Color;
            c.a = 1.0f;
            m_StartButton.SetColor(c);
        }      

        StartCoroutine(FlashingStartBut());
    }

    protected void OnDisable()
    {
        // Stops the flashing; the alpha stays where it was until OnEnable sets it to 1.
        StopAllCoroutines();
    }

    IEnumerator FlashingStartBut()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.8f);
         
            if (m_StartButton != null)
            {
                Color c = m_StartButton.Color;
                
                // Any alpha of 1 or more goes to 0, and any lower alpha goes to 1.
                if (c.a >= 1.0f)
                {
                    c.a =0;
                }
                else
                {
                    c.a = 1.0f;
                }
                m_StartButton.SetColor(c);
            }
        }

    }
}
