// Stand-in for the EZ GUI widget kit, written for this project: a scroll list that snaps to one item.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIListItem : MonoBehaviour
{
    public float width;
    public float height;

    int _index;

    public int Index
    {
        get { return _index; }
        set { _index = value; }
    }
}

public class UIScrollList : MonoBehaviour
{
    [NonSerialized] List<UIListItem> _items = new List<UIListItem>();
    [NonSerialized] UIListItem _snapped;

    public UIListItem SnappedItem
    {
        get { return _snapped; }
    }

    public void AddItem(GameObject item)
    {
        UIListItem li = item.GetComponent<UIListItem>();
        li.Index = _items.Count;
        _items.Add(li);
    }

    // Scrolling ends at once; an index out of range is ignored.
    public void ScrollToItem(int index, float scrollTime)
    {
        if (index < 0 || index >= _items.Count)
        {
            return;
        }
        _snapped = _items[index];
    }
}
