/*
 * Scene picker: a scroll list with a description label kept next to it. Awake adds the list items
 * and snaps to the first one. Each scroll step moves one item and then sets the label from
 * m_SceneDescripts at the snapped item's index, so both arrays must be in the same order.
 */
using UnityEngine;

public class XSceneBoardOperator : MonoBehaviour {

    public GameObject[] m_ListItems;
	public string[] m_SceneDescripts;
    public UIScrollList m_scrollScript;
	public SpriteText SceneDescript;
      

 
    public void SetCurrentSceneDescript()
    {
        int currentIndex = m_scrollScript.SnappedItem.Index;
        // The snapped index is used directly and must be within m_SceneDescripts.
        SceneDescript.Text = m_SceneDescripts[currentIndex];   
    }

    public void OnScrollRight()
    {
        int currentIndex = m_scrollScript.SnappedItem.Index;
        // Scrolls one item to the right over 1 second.
        m_scrollScript.ScrollToItem(currentIndex + 1, 1.0f);
        SetCurrentSceneDescript();
    }

    public void OnScrollLeft()
    {
        int currentIndex = m_scrollScript.SnappedItem.Index;
        m_scrollScript.ScrollToItem(currentIndex - 1, 1.0f);
        SetCurrentSceneDescript();
    }

    private void Awake()
    {
        for (int i = 0; i < m_ListItems.GetLength(0); ++i)
        {
            m_scrollScript.AddItem(m_ListItems[i]);
        }
        // A duration of 0 places the first item at once.
        m_scrollScript.ScrollToItem(0, 0);
        SetCurrentSceneDescript();
    }

	// Use this for initialization
	void Start () 
    {  
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
