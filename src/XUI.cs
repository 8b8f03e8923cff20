/*
 * Gives other code one place to reach the UI: cameras, UIManager, audio and the main panel
 * operator, all cached in Awake. The main panel operator is found by the object name
 * "MainPanelOperator" anywhere in the scene, so that object must exist when Awake runs.
 */
using UnityEngine;

[AddComponentMenu("ProjectX/UI/XUI")]
public class XUI : MonoBehaviour {

    Camera[] m_uiCameras;
    UIManager _m_uiManager;
    XMainPanelOperator _m_mainPanelOp;
    XAudio _m_audio;

    //////////////////////////////////////////////////////////////////////////
    //Public properties
    //////////////////////////////////////////////////////////////////////////
    public UIManager uiManager
    {
        get { return _m_uiManager; }
    }
    public Camera uiCamera
    {
        // The first camera under this object; the upper camera is the second, in the order
        // GetComponentsInChildren returns them. With fewer cameras, indexing throws.
        get { return m_uiCameras[0]; }
    }
    public Camera uiUpperCamera
    {
        get { return m_uiCameras[1]; }
    }
    public XAudio uiAudio
    {
        get { return _m_audio; }
    }
    public XMainPanelOperator mainPanelOperator
    {
        get { return _m_mainPanelOp; }
    }

    //////////////////////////////////////////////////////////////////////////
    //MONO BEHAVIOUR METHOD
    //////////////////////////////////////////////////////////////////////////
    protected void Awake()
    {
        m_uiCameras = GetComponentsInChildren<Camera>();
        _m_uiManager = GetComponent<UIManager>();
        _m_mainPanelOp = GameObject.Find("MainPanelOperator").GetComponent<XMainPanelOperator>();
        _m_audio = GetComponent<XAudio>();  
    }

    protected void Update()
    {

    }
}
