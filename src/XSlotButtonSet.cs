/*
 * Maps a data slot's state onto a save-slot button. Used slots show icon 1 with "LV" and the
 * level, empty slots show icon 0, and any other state shows icon 2; both of the last two hide the
 * text.
 */
using UnityEngine;

[System.Serializable]
public class XSlotButtonSet
{
    public XButton m_slotBut;

    public void SetButton(XDataSlot slot)
    {
        // Without a button, logs an error and leaves it unchanged.
        if (m_slotBut == null)
        {
            XDebug.LogError("XSlotButtonSet.m_slotBut is null!");
            return;
        }

        if (slot.m_state == XDataSlot.State.USED)
        {
            m_slotBut.SwitchIcon(1);
            m_slotBut.m_hideText = false;
            m_slotBut.text = "LV" + slot.m_level;
        }
        else
        {
            m_slotBut.m_hideText = true;

            if (slot.m_state == XDataSlot.State.EMPTY)
            {
                m_slotBut.SwitchIcon(0);
            }
            else 
            {
                m_slotBut.SwitchIcon(2);
            }
        }
    }
}
