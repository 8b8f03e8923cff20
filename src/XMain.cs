/*
 * The persistent root of the game. Awake publishes the single instance, keeps its object across
 * level loads, loads the common data, and finds the UI below it and the SFX manager beside it.
 * Start then enters the login stage, and the common data is saved on quit. Other scripts reach all
 * of this through XMain.instance, so they work only after this Awake.
 */
using UnityEngine;

[AddComponentMenu("ProjectX/SystemModule/XMain")]
public class XMain : MonoBehaviour
{
	public XSetting m_setting = new XSetting();

	private static XMain _m_instance;

	private XUI _m_ui;
	private XCommonData _m_commonData;
	private XStageManager _m_stageManager;
	private XSFXManager _m_sfxManager;

	public static XMain instance
	{
		get { return _m_instance; }
	}

	public XUI ui
	{
		get { return _m_ui; }
	}

	public XCommonData commonData
	{
		get { return _m_commonData; }
	}

	public XStageManager stageManager
	{
		get { return _m_stageManager; }
	}

	public XSFXManager sfxManager
	{
		get { return _m_sfxManager; }
	}

	protected void Awake()
	{
		_m_instance = this;
		DontDestroyOnLoad(gameObject);

		_m_commonData = new XCommonData();
		_m_commonData.Load();

		_m_ui = GetComponentInChildren<XUI>();
		_m_sfxManager = GetComponent<XSFXManager>();
		_m_stageManager = new XStageManager();
	}

	protected void Start()
	{
		stageManager.stage = GameStage.LOGIN_STAGE;
	}

	protected void OnApplicationQuit()
	{
		commonData.Save();
	}
}
