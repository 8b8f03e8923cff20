/*
 * Paged help window. The pages are the child UIPanels at indices 1 to Length-1. OnEnable shows
 * page 1, next and back step within that range, and PageNum redraws the page indicator after each
 * step. OnClose hides the window, calls the registered close delegates and then clears them, so
 * each registration fires once.
 */
using UnityEngine;

public class XHelpWindow : MonoBehaviour 
{
    public delegate void OnCloseHandler();

    private UIPanel _m_panel;

    private UIPanel[] _m_pages;

    private SpriteText _m_pageNum;

    private int _m_currentPage = 1;

    private OnCloseHandler _m_onCloseDelegate;

	// Use this for initialization
	protected void Awake () 
    {
        _m_panel = GetComponent<UIPanel>();
        // GetComponentsInChildren includes this GameObject's own panel, which comes first, so the
        // page loops start at 1.
        _m_pages = GetComponentsInChildren<UIPanel>();

        GameObject obj = GameObject.Find("PageNum");

        if (obj != null)
        {
            _m_pageNum = obj.GetComponent<SpriteText>();
        }
	}

    public void Show(bool enable)
    {
        if (enable)
        {
            _m_panel.BringIn();
        }
        else
        {
            _m_panel.Dismiss();
        }
    }

    public void SetTemplateOnCloseDelegate(OnCloseHandler dele)
    {
        // Uses +=, so several delegates can be combined; all of them run on the next close.
        _m_onCloseDelegate += dele;
    }

    protected void OnEnable()
    {
        for (int i = 1; i < _m_pages.Length; ++i)
        {
            if (i == 1)
            {
                _m_pages[i].BringIn();
            }
            else
            {
                _m_pages[i].Dismiss();
            }
        }

        _m_currentPage = 1;

        PageNum(_m_currentPage);
    }

    private void PageNum(int index)
    {
        _m_pageNum.Text = string.Empty;
        // Writes the number at the current page and a dot elsewhere. Example: 4 panels (3 pages)
        // at index 2 give ".  2  .  ".
        for (int i = _m_pages.Length - 1, j = 1; j <= i; j++)
        {
            if (j == index)
            {
                _m_pageNum.Text += j + "  ";
            }
            else
            {
                _m_pageNum.Text += ".  ";
            }
        }
    }

    public void OnNextClick()
    {
        int next = _m_currentPage + 1;

        // Example with 3 pages: from page 3, next is 4, which is not below 4, so nothing happens.
        if (next < _m_pages.Length)
        {
            _m_pages[_m_currentPage].Dismiss();
            _m_currentPage++;
            _m_pages[_m_currentPage].BringIn();

            PageNum(_m_currentPage);
        }
    }

    public void OnBackClick()
    {
        int back = _m_currentPage - 1;

        // Page 1 is the lowest; back from page 1 does nothing.
        if (back >= 1)
        {
            _m_pages[_m_currentPage].Dismiss();
            _m_currentPage--;
            _m_pages[_m_currentPage].BringIn();

            PageNum(_m_currentPage);
        }
    }

    public void OnClose()
    {
        Show(false);

        if (_m_onCloseDelegate != null)
        {
            _m_onCloseDelegate();
        }

        // Cleared after the call, so a later close does not repeat old callbacks.
        _m_onCloseDelegate = null;
    }
}
