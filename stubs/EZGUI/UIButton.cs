// Stand-in for the EZ GUI widget kit, written for this project: a button that takes pointer events from the host.
using System;
using System.Reflection;
using UnityEngine;

public class UIButton : SpriteRoot
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public Camera renderCamera;

    [NonSerialized] EZInputDelegate _inputDelegates;

    public void AddInputDelegate(EZInputDelegate d)
    {
        _inputDelegates += d;
    }

    // The host delivers a pointer event here: the input delegates see it first, then a tap on an
    // active button calls methodToInvoke on scriptWithMethodToInvoke.
    public void OnInput(ref POINTER_INFO ptr)
    {
        if (_inputDelegates != null)
        {
            _inputDelegates(ref ptr);
        }

        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && gameObject.activeInHierarchy
            && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
        {
            MethodInfo m = Messages.Find(scriptWithMethodToInvoke.GetType(), methodToInvoke, 0);

            if (m != null)
            {
                m.Invoke(scriptWithMethodToInvoke, null);
            }
        }
    }
}
