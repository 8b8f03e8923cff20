// Stand-in for the EZ GUI widget kit, written for this project: panels and the panel manager.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EZTransition
{
    public string name;

    public EZTransition(string name)
    {
        this.name = name;
    }
}

public delegate void EZTransitionDelegate(UIPanelBase panel, EZTransition transition);

public class UIPanelBase : MonoBehaviour
{
    public int index;

    [NonSerialized] bool _broughtIn;
    [NonSerialized] EZTransitionDelegate _tempDelegates;

    public void BringIn()
    {
        _broughtIn = true;
        gameObject.active = true;
        EndTransition("Bring In Forward");
    }

    public void Dismiss()
    {
        _broughtIn = false;
        gameObject.active = false;
        EndTransition("Dismiss Forward");
    }

    public void DismissImmediate()
    {
        Dismiss();
    }

    public void AddTempTransitionDelegate(EZTransitionDelegate d)
    {
        _tempDelegates += d;
    }

    // Transitions end at once: the temporary delegates are cleared, then called.
    void EndTransition(string name)
    {
        EZTransitionDelegate d = _tempDelegates;
        _tempDelegates = null;

        if (d != null)
        {
            d(this, new EZTransition(name));
        }
    }

    // Panels start out of view unless something brought them in first.
    void Start()
    {
        if (!_broughtIn)
        {
            DismissImmediate();
        }
    }
}

public class UIPanel : UIPanelBase
{
}

public class UIPanelManager : MonoBehaviour
{
    [NonSerialized] List<UIPanelBase> _panels;
    [NonSerialized] UIPanelBase _current;

    public UIPanelBase CurrentPanel
    {
        get { return _current; }
    }

    // The panels of the direct children (inactive ones too), gathered on first use.
    List<UIPanelBase> panels
    {
        get
        {
            if (_panels == null)
            {
                _panels = new List<UIPanelBase>();

                for (int i = 0; i < transform.childCount; ++i)
                {
                    UIPanelBase p = transform.GetChild(i).GetComponent<UIPanelBase>();

                    if (p != null)
                    {
                        _panels.Add(p);
                    }
                }
            }
            return _panels;
        }
    }

    public void BringIn(int index)
    {
        UIPanelBase p = null;

        foreach (UIPanelBase panel in panels)
        {
            if (panel.index == index)
            {
                p = panel;
                break;
            }
        }

        if (_current != null && _current != p)
        {
            _current.Dismiss();
        }

        _current = p;
        p.BringIn();
    }

    /// <summary>
    /// Only calls BringIn; this stub ends every transition at once, so both forms act alike,
    /// whereas EZ GUI's immediate form skips the transition animation that BringIn plays.
    /// </summary>
    public void BringInImmediate(int index)
    {
        BringIn(index);
    }

    public void DismissImmediate()
    {
        if (_current != null)
        {
            _current.DismissImmediate();
        }
        _current = null;
    }

    public void AddChild(GameObject go)
    {
        UIPanelBase p = go.GetComponent<UIPanelBase>();

        if (!panels.Contains(p))
        {
            panels.Add(p);
        }
    }

    public void RemoveChild(GameObject go)
    {
        UIPanelBase p = go.GetComponent<UIPanelBase>();

        panels.Remove(p);

        if (_current == p)
        {
            _current = null;
        }
    }
}
