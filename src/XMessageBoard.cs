/*
 * Plays short announcement sequences such as round start, ready, fight, win and lose as a chain of
 * panels. Play turns a public message into a list of internal states and brings in the first
 * panel. PanelCallback turns finished transitions into flags, and the PlayAnimation coroutine
 * reads those flags once per frame. After a bring-in it waits the blocking time and dismisses the
 * panel, and after a dismiss it moves to the next state. For Round1 the list is Round1, Ready,
 * Fight; after Fight is dismissed the index reaches 3, equal to the count, so the stop flag is set
 * and the end delegates run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class XMessageBoard : MonoBehaviour {

    /// <summary>
    /// Public requests; each maps to one or more XMessageBoardState entries in Play.
    /// </summary>
    public enum XMessage
    {
        Round1,
        NextRound,
        YouWin,
        YouLose,
    };

    public delegate void TheEndHandler();

    /// <summary>
    /// End callbacks run once when a sequence finishes and are then cleared.
    /// </summary>
    TheEndHandler _m_theEndDelegate;

    int _m_curIndex;
    /// <summary>
    /// Set when a bring-in finishes and cleared after the dismiss starts.
    /// </summary>
    bool _m_goDismiss;
    /// <summary>
    /// Set when a dismiss finishes and cleared after the board advances.
    /// </summary>
    bool _m_goNextMsg;
    /// <summary>
    /// Set by PlayAnimation at the end of a list; Update then stops the coroutine.
    /// </summary>
    bool _m_needStop;
    List<XMessageBoardState> _m_list = new List<XMessageBoardState>();
    /// <summary>
    /// One slot per state before Non, 6 in all, filled by name in Awake.
    /// </summary>
    UIPanel[] _m_mesgPanels = new UIPanel[(int)XMessageBoardState.Non];

    enum XMessageBoardState
    {         
        Round1,        
        NextRound,       
        Ready,        
        Fight,        
        YouWin,   
        YouLose,     
        /// <summary>
        /// Used as the count of states, not as a panel.
        /// </summary>
        Non,
    };

    public float m_blockingTimeFirstOne = 1.0f;
    public float m_blockingTime = 1.0f;

    //////////////////////////////////////////////////////////////////////////
    //Public functions
    //////////////////////////////////////////////////////////////////////////
    public void Play(XMessage msg)
    {
        // A sequence still playing is stopped, and its panel put away, before the new one starts.
        if (_m_curIndex < _m_list.Count)
        {
            _m_mesgPanels[(int)_m_list[_m_curIndex]].DismissImmediate();
        }
        StopAllCoroutines();
        // Clears flags from the stopped sequence so they cannot move the new one.
        _m_needStop = _m_goDismiss = _m_goNextMsg = false;
        _m_list.Clear();        

        // Every XMessage value has a case; a value outside the enum leaves the list empty, and
        // _m_list[0] below would throw.
        switch (msg)
        {
            case XMessage.Round1:
                _m_list.Add(XMessageBoardState.Round1); 
                _m_list.Add(XMessageBoardState.Ready);
                _m_list.Add(XMessageBoardState.Fight);
                break;
            case XMessage.NextRound:
                _m_list.Add(XMessageBoardState.NextRound);
                _m_list.Add(XMessageBoardState.Ready);
                _m_list.Add(XMessageBoardState.Fight);
                break;
            case XMessage.YouWin:  
                _m_list.Add(XMessageBoardState.YouWin);
                break;
            case XMessage.YouLose:  
                _m_list.Add(XMessageBoardState.YouLose);
                break;
            default:
                break;
        }

        _m_curIndex = 0;

        _m_mesgPanels[(int)_m_list[_m_curIndex]].gameObject.SetActiveRecursively(true);
        // The callback is registered again before each later BringIn and Dismiss.
        _m_mesgPanels[(int)_m_list[_m_curIndex]].AddTempTransitionDelegate(PanelCallback);
        _m_mesgPanels[(int)_m_list[_m_curIndex]].BringIn();

        // Only one PlayAnimation runs at a time, because StopAllCoroutines ran above.
        StartCoroutine(PlayAnimation());
    }

    public void SetTempTheEndDelegate(TheEndHandler del)
    {
        // Handlers add up, so several can wait for the same sequence end.
        _m_theEndDelegate += del;
    }

    //////////////////////////////////////////////////////////////////////////

    protected void PanelCallback(UIPanelBase panel, EZTransition transition)
    {
        // Transition names checked here: "Bring In Forward" or "Bring In Back" start the dismiss
        // wait, and "Dismiss Forward" or "Dismiss Back" move to the next state.
        if (transition.name == "Bring In Forward" ||
            transition.name == "Bring In Back")
        {
            _m_goDismiss = true;
        }
        else if (transition.name == "Dismiss Forward" ||
            transition.name == "Dismiss Back")
        {
            _m_goNextMsg = true;
        }
    }

    //////////////////////////////////////////////////////////////////////////
    //MONO BEHAVIOUR METHOD
    //////////////////////////////////////////////////////////////////////////
    protected void Awake()
    {
        // Without the include-inactive argument only active children are found, so these panels
        // must be active when Awake runs.
        UIPanel[] panels = GetComponentsInChildren<UIPanel>();

        foreach (UIPanel panel in panels)
        {
            bool hasMatched = true;


            if (panel.name == "Round1Panel")
            {
                _m_mesgPanels[(int)XMessageBoardState.Round1] = panel;
            }
            else if (panel.name == "NextRoundPanel")
            {
                _m_mesgPanels[(int)XMessageBoardState.NextRound] = panel;
            }
            else if (panel.name == "ReadyPanel")
            {
                _m_mesgPanels[(int)XMessageBoardState.Ready] = panel; 
            }
            else if (panel.name == "FightPanel")
            {
                _m_mesgPanels[(int)XMessageBoardState.Fight] = panel;   
            }
            else if (panel.name == "YouWinPanel")
            {
                _m_mesgPanels[(int)XMessageBoardState.YouWin] = panel;  
            }
            else if (panel.name == "YouLosePanel")
            {
                _m_mesgPanels[(int)XMessageBoardState.YouLose] = panel;   
            }
            else
            {
                hasMatched = false;
            }

            //Close all of message panel
            if (hasMatched)
            {
                // Matched panels are hidden until Play activates them one by one.
                panel.gameObject.SetActiveRecursively(false);
            }
        }
    }

    protected void Start()
    {
        
    }

    protected void Update()
    {
        if (_m_needStop)
        {
            // The stop runs on the next Update after PlayAnimation sets the flag, not inside the
            // coroutine's own step.
            StopAllCoroutines();
            _m_needStop = false;
        }
    }

    //////////////////////////////////////////////////////////////////////////
    //Private functions
    //////////////////////////////////////////////////////////////////////////
    IEnumerator PlayAnimation()
    {
        while (true)
        {
            if (_m_goDismiss)
            {
                if (_m_curIndex == 0)
                {
                    // The first panel holds for m_blockingTimeFirstOne and later panels for
                    // m_blockingTime, both 1.0 s by default.
                    yield return new WaitForSeconds(m_blockingTimeFirstOne);
                }
                else
                {
                    yield return new WaitForSeconds(m_blockingTime);
                }
                
                _m_mesgPanels[(int)_m_list[_m_curIndex]].AddTempTransitionDelegate(PanelCallback);
                _m_mesgPanels[(int)_m_list[_m_curIndex]].Dismiss();    

                // Cleared only after the wait, so the flag stays set during the pause.
                _m_goDismiss = false;
            }
            else if (_m_goNextMsg)
            {
                ++_m_curIndex;

                // Past the end of the list the sequence is finished.
                if (_m_curIndex < _m_list.Count)
                {
                    _m_mesgPanels[(int)_m_list[_m_curIndex]].gameObject.SetActiveRecursively(true);
                    _m_mesgPanels[(int)_m_list[_m_curIndex]].AddTempTransitionDelegate(PanelCallback);
                    _m_mesgPanels[(int)_m_list[_m_curIndex]].BringIn();
                    
                    //Play audio
                    if(_m_list[_m_curIndex] == XMessageBoardState.Ready)
                    {
                        // Sound index 0 goes with Ready and index 1 with Fight; other states play
                        // no sound.
                        XMain.instance.ui.uiAudio.PlayWithIndex(0);
                    }
                    else if (_m_list[_m_curIndex] == XMessageBoardState.Fight)
                    {
                        XMain.instance.ui.uiAudio.PlayWithIndex(1);
                    }
                }
                else
                {
                    _m_needStop = true;

                    // Cleared before calling, so a handler that the end delegate registers is kept.
                    TheEndHandler endDelegate = _m_theEndDelegate;
                    _m_theEndDelegate = null;
                    if (endDelegate != null)
                    {
                        endDelegate();
                    }
                    
                }

                _m_goNextMsg = false;
            }
            
            // Waits one frame before the flags are checked again.
            yield return null;
        }
    }
}
