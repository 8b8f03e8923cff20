using UnityEngine;

public class XCharBoardOperator : MonoBehaviour 
{
    public GameObject[] m_ListItems;

    public XCharLoader m_charLoader;

    /// <summary>
    /// Hides the list and shows the current slot's character.
    /// </summary>
    public void SelectCharMode()
    {
        foreach (GameObject item in m_ListItems)
        {
            item.active = false;
        }

        int index = XMain.instance.commonData.m_currentSlotDataIndex;
        m_charLoader.LoadSlotChar(index);
        m_charLoader.ShowSelectedChar(index);
    }

    /// <summary>
    /// Hides the characters and shows the list to choose from.
    /// </summary>
    public void CreateCharMode()
    {
        m_charLoader.HideAllChars();

        foreach (GameObject item in m_ListItems)
        {
            item.active = true;
        }
    }

    protected void Awake()
    {
        // The loader lives in the persistent main scene, not in the login panel.
        m_charLoader = GameObject.Find("CharLoader").GetComponent<XCharLoader>();
    }
}
