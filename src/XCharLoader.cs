using UnityEngine;

/// <summary>
/// Loads the character of each data slot for the preview camera.
/// </summary>
public class XCharLoader : MonoBehaviour 
{
    public XUnit[] m_SlotChar = new XUnit[4];

    public Camera m_camera;

    /// <summary>
    /// Loads the unit and skin that the slot names now, in place of any loaded before, with the
    /// slot's skill points.
    /// </summary>
    public void LoadSlotChar(int index)
    {
        XDataSlot slot = XMain.instance.commonData.GetDataSlot(index);

        if (m_SlotChar[index] != null)
        {
            Destroy(m_SlotChar[index].gameObject);
        }
        XUnit unit = Instantiate(Resources.Load(XResourcePaths.m_unit + slot.m_unit)) as XUnit;
        XSkin skin = Instantiate(Resources.Load(XResourcePaths.m_skin + slot.m_unitSkin)) as XSkin;
        unit.EquipSkin(skin);
        unit.transform.parent = transform;
        m_SlotChar[index] = unit;

        XSkillPoint sp = m_SlotChar[index].unitAttributeOp.unitAttribute.m_skillPoint;
        sp.m_CON = slot.m_skillPoint.m_CON;
        sp.m_DEX = slot.m_skillPoint.m_DEX;
        sp.m_INT = slot.m_skillPoint.m_INT;
        sp.m_STR = slot.m_skillPoint.m_STR;
    }

    public void ShowSelectedChar(int index)
    {
        for (int i = 0; i < m_SlotChar.Length; ++i)
        {
            if (m_SlotChar[i] != null)
            {
                m_SlotChar[i].gameObject.active = (i == index);
            }
        }
    }

    public void HideAllChars()
    {
        ShowSelectedChar(-1);
    }

    public void UnLoadChars()
    {
        for (int i = 0; i < m_SlotChar.Length; ++i)
        {
            if (m_SlotChar[i] != null)
            {
                Destroy(m_SlotChar[i].gameObject);
                m_SlotChar[i] = null;
            }
        }
    }

    public void SetUpCamera(Vector3 position, float width, float height)
    {
        m_camera.pixelRect = new Rect(position.x, position.y, width, height);
    }
}
