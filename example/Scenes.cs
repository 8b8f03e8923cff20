// The scenes and prefabs that the Unity editor would hold, built in code from the project's components and
// named as the scripts look them up. Art is a blank placeholder.
using System;
using UnityEngine;

/// <summary>
/// Builds in code every level and prefab the game loads, with the object names, component fields
/// and button callbacks that its scripts look for. Start points PlayerPrefs at the given file and
/// registers each level name with the method that builds it. It also registers each prefab under an
/// XResourcePaths prefix, and only then loads Main. Small helpers make named child objects, texts,
/// buttons and panels, and the scene builders compose them, wiring each button to a target script
/// and a method named in a string. Levels reach the shared prefabs through Resources.Load with the
/// same path strings, so a renamed path must change in both places.
/// </summary>
public static class Scenes
{
	/// <summary>A fresh player: registers the levels and assets, reads the saved profiles, loads the main scene.</summary>
	public static void Start(string prefsPath)
	{
		Host.Reset();
		PlayerPrefs.path = prefsPath;
		Application.RegisterLevel("Main", MainScene);
		Application.RegisterLevel("Login", LoginLevel);
		// The lobby level is only an empty root; the lobby's UI is the LobbyPanel built inside the
		// Main scene.
		Application.RegisterLevel("Lobby", () => Root("LobbyRoot"));
		Application.RegisterLevel("Prototype", Prototype);
		Application.RegisterLevel("UnitMain", UnitMainScene);
		Application.RegisterLevel("UnitEXMain", UnitEXMainScene);
		// The login UI is a prefab under "Panels/LoginPanel" rather than part of the Login level.
		Resources.Register(XResourcePaths.m_panel + "LoginPanel", Host.Prefab(LoginPanel));
		// Unit prefabs go under "Units/", e.g. "Units/WuBaJing", and are Untagged, unlike the
		// Player and Enemy units that the levels build.
		foreach (string unit in new string[] { "8000001", "WuBaJing" })
		{
			// Each pass of a foreach has its own loop variable, so each lambda builds the unit
			// named in its own pass.
			Resources.Register(XResourcePaths.m_unit + unit, Host.Prefab(() => Unit(unit, "Untagged")));
		}
		foreach (string skin in new string[] { "WuBaJingSkin1", "WuBaJingSkin2" })
		{
			Resources.Register(XResourcePaths.m_skin + skin, Host.Prefab(() => Skin(skin)));
		}
		foreach (string weapon in new string[] { "Stick_2", "Glove_1", "Spear_2" })
		{
			// A weapon prefab is a bare object carrying only XWeapon, e.g. "Weapons/Spear_2",
			// which the Prototype NPC loads.
			Resources.Register(XResourcePaths.m_weapon + weapon, Host.Prefab(() => Obj(weapon, null).AddComponent<XWeapon>()));
		}
		// Prototype's treasure loads this effect by the same path.
		Resources.Register(XResourcePaths.m_sfx + "CoinSFX", Host.Prefab(() => Effect("CoinSFX")));
		// Loaded last, once every prefab that the Main scene's scripts may load is registered.
		Application.LoadLevel("Main");
	}

	//////////////////////////////////////////////////////////////////////////
	// Building blocks
	//////////////////////////////////////////////////////////////////////////
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// With a null parent the object stays a root, which the prefab builders rely on.
		if (parent != null)
		{
			go.transform.parent = parent;
		}
		// Components are added in the order given, after the parent is set.
		foreach (Type t in components)
		{
			go.AddComponent(t);
		}
		return go;
	}

	static GameObject Root(string name, params Type[] components)
	{
		return Obj(name, null, components);
	}

	static SpriteText Text(string name, Transform parent, string text)
	{
		SpriteText t = Obj(name, parent).AddComponent<SpriteText>();
		t.Text = text;
		return t;
	}

	static UIButton Button(string name, Transform parent, MonoBehaviour target, string method)
	{
		UIButton b = Obj(name, parent).AddComponent<UIButton>();
		// The click is wired only as a target script plus a method name string, so renaming a
		// method also means changing the string passed here.
		b.scriptWithMethodToInvoke = target;
		b.methodToInvoke = method;
		return b;
	}

	/// <summary>An XButton with its three icons (empty, used, locked) and a label.</summary>
	static XButton XBut(string name, Transform parent, MonoBehaviour target, string method, string label, int icons = 3)
	{
		UIButton b = Button(name, parent, target, method);
		XButton x = b.gameObject.AddComponent<XButton>();
		// The label is a child named after the button, e.g. "YesButtonLabel".
		Text(name + "Label", b.transform, label);
		// icons defaults to 3; the message box and game pad pass 0, which gives an empty array
		// rather than null. Each icon is a child named Icon0, Icon1 and so on.
		x.m_icons = new PackedSprite[icons];
		for (int i = 0; i < icons; i++)
		{
			x.m_icons[i] = Obj("Icon" + i, b.transform).AddComponent<PackedSprite>();
		}
		return x;
	}

	static UIPanel Panel(string name, Transform parent, int index)
	{
		UIPanel p = Obj(name, parent).AddComponent<UIPanel>();
		// index is the number that UIPanelManager.BringIn searches for among a manager's direct
		// child panels.
		p.index = index;
		return p;
	}

	static UIProgressBar Bar(string name, Transform parent)
	{
		return Obj(name, parent).AddComponent<UIProgressBar>();
	}

	static AnimationClip Clip(string name, float length)
	{
		AnimationClip c = new AnimationClip();
		c.name = name;
		// A clip has only a name and a length, with no curves.
		c.length = length;
		return c;
	}

	//////////////////////////////////////////////////////////////////////////
	// Main scene: XMain, the UI and its panels
	//////////////////////////////////////////////////////////////////////////
	static void MainScene()
	{
		// XMain and XSFXManager share the root object because XMain's Awake takes the SFX manager
		// from its own object and the UI from its children.
		GameObject main = Root("Main", typeof(XMain), typeof(XSFXManager));
		Obj("CharLoader", main.transform, typeof(XCharLoader));
		GameObject ui = Obj("UI", main.transform, typeof(XUI), typeof(UIManager));
		// Clip order matters: XAudio.PlayWithIndex(0) plays Ready and 1 plays Fight.
		ui.AddComponent<XAudio>().m_clips = new AudioClip[] { new AudioClip("Ready"), new AudioClip("Fight") };
		Obj("UICamera", ui.transform, typeof(Camera));
		Obj("UIUpperCamera", ui.transform, typeof(Camera));
		// This object's UIPanelManager treats the loading, lobby and battle panels built under it
		// as its pages; MessageBox has no UIPanel, so the manager skips it.
		GameObject op = Obj("MainPanelOperator", ui.transform, typeof(UIPanelManager), typeof(XMainPanelOperator));

		UIPanel loading = Panel("LoadingPanel", op.transform, 0);
		Obj("LoadingSprite", loading.transform, typeof(PackedSprite));
		Bar("LoadingBar", loading.transform);
		loading.gameObject.AddComponent<XLoadingPanelOperator>();

		LobbyPanel(op.transform);
		BattlePanel(op.transform);

		GameObject box = Obj("MessageBox", op.transform);
		XMessageBox messageBox = box.AddComponent<XMessageBox>();
		Text("Message", box.transform, string.Empty);
		Button("BGPlane", box.transform, null, string.Empty);
		XBut("YesButton", box.transform, messageBox, "OnOK", "OK", 0);
		XBut("NoButton", box.transform, messageBox, "OnNO", "NO", 0);
		// The message box starts hidden by deactivating its object, since no panel manager hides
		// it.
		box.active = false;
	}

	static void LobbyPanel(Transform parent)
	{
		UIPanel lobby = Panel("LobbyPanel", parent, 0);
		// The lobby has its own UIPanelManager, which switches between ScenePage at index 0 and
		// CharPropPage at index 1.
		lobby.gameObject.AddComponent<UIPanelManager>();
		XLobbyPanelOperator op = lobby.gameObject.AddComponent<XLobbyPanelOperator>();
		// parent.root is the Main object, so this finds the CharLoader that MainScene built before
		// calling LobbyPanel; reordering those calls would leave it null.
		op.m_charLoader = parent.root.GetComponentInChildren<XCharLoader>();
		op.m_Money = Text("LobbyMoney", lobby.transform, string.Empty);

		UIPanel scenePage = Panel("ScenePage", lobby.transform, 0);
		XSceneBoardOperator board = Obj("SceneBoard", scenePage.transform).AddComponent<XSceneBoardOperator>();
		board.m_scrollScript = Obj("SceneList", board.transform).AddComponent<UIScrollList>();
		string[] scenes = { "Bamboo", "Temple", "Harbour" };
		board.m_ListItems = new GameObject[scenes.Length];
		for (int i = 0; i < scenes.Length; i++)
		{
			board.m_ListItems[i] = Obj(scenes[i], board.m_scrollScript.transform, typeof(UIListItem));
		}
		// The descriptions are in the same order as the scene items above: Bamboo, Temple,
		// Harbour.
		board.m_SceneDescripts = new string[] { "Bamboo forest by day", "Temple in the hills", "Harbour at night" };
		board.SceneDescript = Text("SceneDescript", board.transform, string.Empty);
		Button("ScrollLeft", board.transform, board, "OnScrollLeft");
		Button("ScrollRight", board.transform, board, "OnScrollRight");
		// The operator keeps the play button's GameObject rather than its UIButton.
		op.m_PlayButton = Button("PlayButton", scenePage.transform, op, "ToBattleStage").gameObject;
		Button("LobbyBackButton", scenePage.transform, op, "BackToLogin");
		Button("CharPropButton", scenePage.transform, op, "gotoCharProp");

		UIPanel propPage = Panel("CharPropPage", lobby.transform, 1);
		XCharPropPanelOperator prop = propPage.gameObject.AddComponent<XCharPropPanelOperator>();
		// Both lobby pages share the one CharLoader found above.
		prop.m_charLoader = op.m_charLoader;
		prop.m_Money = Text("PropMoney", propPage.transform, string.Empty);
		prop.m_attrCON = Text("CON", propPage.transform, string.Empty);
		prop.m_attrDEX = Text("DEX", propPage.transform, string.Empty);
		prop.m_attrSTR = Text("STR", propPage.transform, string.Empty);
		prop.m_skillpoint = Text("SkillPoint", propPage.transform, string.Empty);
		// The add buttons are in CON, DEX, STR order, matching the attribute texts above them.
		prop.skillButtons = new GameObject[]
		{
			Button("AddCON", propPage.transform, prop, "AddCON").gameObject,
			Button("AddDEX", propPage.transform, prop, "AddDEX").gameObject,
			Button("AddSTR", propPage.transform, prop, "AddSTR").gameObject,
		};
		Button("ApplyButton", propPage.transform, prop, "AddToAttr");
		// The back button calls the lobby operator, not the page's own script.
		Button("PropBackButton", propPage.transform, op, "BackToScene");
	}

	static void BattlePanel(Transform parent)
	{
		UIPanel battle = Panel("BattlePanel", parent, 0);
		GameObject hudObj = Obj("HUD", battle.transform);
		Text("Round", hudObj.transform, "Round 1");
		Text("EnemyCount", hudObj.transform, "0/0");
		Text("TimeValue", hudObj.transform, "00:00");
		Text("Money", hudObj.transform, "0");
		UIPanel combo = Panel("ComboPanel", hudObj.transform, 0);
		Text("Combo", combo.transform, string.Empty);
		Text("Combo_", combo.transform, string.Empty);

		GameObject info = Obj("InfoBar", hudObj.transform);
		Obj("HeadIcon", info.transform, typeof(PackedSprite));
		// The level text spans two lines.
		Text("LV", info.transform, "Lv\n1");
		Text("HP", info.transform, string.Empty);
		Text("MP", info.transform, string.Empty);
		Bar("HpBar", info.transform);
		Bar("MpBar", info.transform);
		Bar("ExpBar", info.transform);
		info.AddComponent<XInfoBar>().m_MPFlashingColor = Color.red;

		GameObject board = Obj("MessageBoard", hudObj.transform);
		foreach (string msg in new string[] { "Round1", "NextRound", "Ready", "Fight", "YouWin", "YouLose" })
		{
			// Each message gets a panel holding a text of the same stem, e.g. YouWinPanel with
			// YouWinText.
			Text(msg + "Text", Panel(msg + "Panel", board.transform, 0).transform, msg);
		}
		// The board script is added only after its six message panels are in place.
		board.AddComponent<XMessageBoard>();

		Obj("BuffWindow", hudObj.transform, typeof(XBuffWindow));

		UIPanel pause = Panel("PauseWindow", hudObj.transform, 0);
		XPauseWindow pauseWindow = pause.gameObject.AddComponent<XPauseWindow>();
		Button("ResumeButton", pause.transform, pauseWindow, "OnResumeClick");
		Button("PauseMenuButton", pause.transform, pauseWindow, "OnMenuClick");
		Button("OptionsButton", pause.transform, pauseWindow, "OnOptionsClick");

		UIPanel help = Panel("HelpWindow", hudObj.transform, 0);
		for (int i = 1; i <= 3; i++)
		{
			// Page names and panel indices both run from 1 to 3, e.g. Page2 has index 2.
			Text("HelpText" + i, Panel("Page" + i, help.transform, i).transform, "Help page " + i);
		}
		Text("PageNum", help.transform, string.Empty);
		XHelpWindow helpWindow = help.gameObject.AddComponent<XHelpWindow>();
		Button("HelpNextButton", help.transform, helpWindow, "OnNextClick");
		Button("HelpBackButton", help.transform, helpWindow, "OnBackClick");
		Button("HelpCloseButton", help.transform, helpWindow, "OnClose");

		UIPanel result = Panel("GameResultWindow", hudObj.transform, 0);
		XGameResultWindow resultWindow = result.gameObject.AddComponent<XGameResultWindow>();
		Button("BackToLobbyButton", result.transform, resultWindow, "BackToLobby");
		Button("FeedbackButton", result.transform, resultWindow, "Feedback");

		GameObject pad = Obj("VirtualGamePad", hudObj.transform);
		// XPanelContainer is a plain object made with new; it reaches the scene only through the
		// game pad's m_panelContainers array.
		XPanelContainer container = new XPanelContainer();
		container.m_tag = "Battle";
		UIButton dirButton = Button("DirPad", pad.transform, null, string.Empty);
		// parent.root is Main, and the first Camera found under it depth-first is UICamera, which
		// is built before UIUpperCamera.
		dirButton.renderCamera = parent.root.GetComponentInChildren<Camera>();
		XDirectionPad dirPad = dirButton.gameObject.AddComponent<XDirectionPad>();
		dirPad.m_dirSprite = Obj("Thumb", dirButton.transform).AddComponent<PackedSprite>();
		container.m_directionPads = new XDirectionPad[] { dirPad };
		string[] names = { "AttackButton", "Skill1Button", "Skill2Button", "MenuButton" };
		// The names and types are parallel arrays: index 3 is the MENU button, which gets the
		// trigger below.
		XGamePadButtonType[] types = { XGamePadButtonType.ATTACK, XGamePadButtonType.SKILL_1, XGamePadButtonType.SKILL_2, XGamePadButtonType.MENU };
		container.m_buttons = new XButton[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Game pad buttons get no target, method, label or icons.
			container.m_buttons[i] = XBut(names[i], pad.transform, null, string.Empty, string.Empty, 0);
			container.m_buttons[i].m_gamePadType = types[i];
		}
		// The trigger targets the pause window's object with the method Show and the argument
		// true.
		XUIButtonTrigger trigger = Obj("MenuTrigger", container.m_buttons[3].transform).AddComponent<XUIButtonTrigger>();
		trigger.m_Target = pause.gameObject;
		trigger.m_MethodName = "Show";
		trigger.m_arg = true;
		pad.AddComponent<XVirtualGamePad>().m_panelContainers = new XPanelContainer[] { container };

		// HPBar is handed to Host.Prefab, as the registered prefabs are, instead of being built
		// into the HUD here.
		hudObj.AddComponent<XHUD>().m_progressBar = Host.Prefab(HPBar);
		// Added last because its Awake looks up the XHUD among its children and registers itself
		// with XMain.instance, so both must exist by then.
		battle.gameObject.AddComponent<XBattlePanelOpeartor>();
	}

	static XProgressBar HPBar()
	{
		// The bar is a root object with a Flag sprite child; the builder returns its XProgressBar.
		GameObject bar = Obj("HPBar", null, typeof(XProgressBar));
		Obj("Flag", bar.transform, typeof(PackedSprite));
		return bar.GetComponent<XProgressBar>();
	}

	//////////////////////////////////////////////////////////////////////////
	// The login panel prefab and the Login level
	//////////////////////////////////////////////////////////////////////////
	static GameObject LoginPanel()
	{
		// Built with no parent because Start registers it as a prefab.
		UIPanel panel = Panel("LoginPanel", null, 0);
		panel.gameObject.AddComponent<UIPanelManager>();
		XLoginPanelOpeartor op = panel.gameObject.AddComponent<XLoginPanelOpeartor>();
		op.m_Money = Text("LoginMoney", panel.transform, string.Empty);

		// Page indices are EPanels_LoginState values cast to int, so a state number picks its
		// page.
		UIPanel start = Panel("StartPage", panel.transform, (int)EPanels_LoginState.Start);
		XStartPanelOperator startOp = start.gameObject.AddComponent<XStartPanelOperator>();
		op.m_StartPanel = startOp;
		startOp.m_StartButton = Button("StartButton", start.transform, startOp, "HideStartButton");
		Button("ExitButton", start.transform, startOp, "ShowExitBox");
		Button("OptionButton", start.transform, op, "GoToOptionScreen");
		Button("CreditsButton", start.transform, op, "GoToCredits");
		// Four slot buttons call TriggerSlot0 to TriggerSlot3 by name and sit 200 apart starting
		// at x = -300: -300, -100, 100, 300, all at y = -200.
		op.m_slotButSet = new XSlotButtonSet[4];
		for (int i = 0; i < 4; i++)
		{
			op.m_slotButSet[i] = new XSlotButtonSet();
			op.m_slotButSet[i].m_slotBut = XBut("Slot" + i, start.transform, op, "TriggerSlot" + i, string.Empty);
			op.m_slotButSet[i].m_slotBut.transform.localPosition = new Vector3(-300 + 200 * i, -200, 0);
		}
		op.SelectFrame = Obj("SelectFrame", start.transform, typeof(PackedSprite));
		GameObject charBoard = Obj("CharBoard", start.transform);
		charBoard.transform.localPosition = new Vector3(300, 100, 0);
		XCharBoardOperator boardOp = charBoard.AddComponent<XCharBoardOperator>();
		boardOp.m_ListItems = new GameObject[2];
		// Two character items, each sized 200 by 300.
		for (int i = 0; i < 2; i++)
		{
			UIListItem item = Obj("CharItem" + i, charBoard.transform).AddComponent<UIListItem>();
			item.width = 200;
			item.height = 300;
			boardOp.m_ListItems[i] = item.gameObject;
		}
		Button("CreateButton", start.transform, op, "CreateChar");
		Button("DeleteButton", start.transform, op, "ShowClearCharBox");
		Button("LobbyButton", start.transform, op, "NextStage");
		Button("BattleButton", start.transform, op, "GoToDataSlotScreen");
		Button("BackButton", start.transform, op, "BackToLoginScreen");

		UIPanel option = Panel("OptionPage", panel.transform, (int)EPanels_LoginState.Option);
		XOptionPanelOperator optionOp = option.gameObject.AddComponent<XOptionPanelOperator>();
		Text("OptionTitle", option.transform, "Options");
		Button("OptionBackButton", option.transform, optionOp, "BackToLoginScreen");
		Button("OptionCreditsButton", option.transform, op, "GoToCredits");

		UIPanel credits = Panel("CreditsPage", panel.transform, (int)EPanels_LoginState.Credits);
		Text("CreditsText", credits.transform, "Credits");
		Button("CreditsBackButton", credits.transform, op, "BackToOption");
		return panel.gameObject;
	}

	static void LoginLevel()
	{
		GameObject root = Root("LoginRoot", typeof(XLoginRoot));
		Obj("CharCamera", root.transform, typeof(Camera));
		Obj("Background", root.transform, typeof(XDisplayObject)).GetComponent<XDisplayObject>().XYOnly = true;
		GameObject slots = Obj("DataSlotPanel", root.transform, typeof(XDataSlotPanelOperator));
		Text("DataSlotText", slots.transform, "Data slots");
	}

	//////////////////////////////////////////////////////////////////////////
	// Units, skins, weapons and effects: blank placeholders
	//////////////////////////////////////////////////////////////////////////
	static XUnit Unit(string name, string tag)
	{
		GameObject unit = Obj(name, null, typeof(SphereCollider));
		// The tag comes from the caller: Untagged for resource prefabs, Player from UnitWithSkin,
		// Enemy for the Prototype NPC.
		unit.tag = tag;
		return unit.AddComponent<XUnit>();
	}

	static XSkin Skin(string name)
	{
		GameObject skin = Obj(name, null, typeof(XSkin));
		Animation anim = skin.AddComponent<Animation>();
		// One 0.5-second clip per XAttackType value, named and keyed by the value's name.
		foreach (XAttackType type in Enum.GetValues(typeof(XAttackType)))
		{
			anim.AddClip(Clip(type.ToString(), 0.5f), type.ToString());
		}
		return skin.GetComponent<XSkin>();
	}

	static Animation Stage(string name, float length)
	{
		Animation anim = Obj(name, null).AddComponent<Animation>();
		anim.clip = Clip(name, length);
		// Each stage gets a particle child named after it, e.g. BirthParticles, with its emitter's
		// count set to 10.
		GameObject particles = Obj(name + "Particles", anim.transform, typeof(ParticleSystem), typeof(ParticleEmitter));
		particles.GetComponent<ParticleEmitter>().particleCount = 10;
		return anim;
	}

	static XSFX Effect(string name)
	{
		XSFX sfx = Obj(name, null, typeof(XAudio)).AddComponent<XSFX>();
		// Clip order is Birth, Stand, Death, so PlayWithIndex 0 to 2 picks them; CoinSFX gets
		// CoinSFXBirth, CoinSFXStand and CoinSFXDeath.
		sfx.GetComponent<XAudio>().m_clips = new AudioClip[] { new AudioClip(name + "Birth"), new AudioClip(name + "Stand"), new AudioClip(name + "Death") };
		// Each phase is its own prefab: an Animation whose clip lasts 0.5 for Birth and Death and
		// 1 for Stand.
		sfx.m_birthSFX = Host.Prefab(() => Stage("Birth", 0.5f));
		sfx.m_standSFX = Host.Prefab(() => Stage("Stand", 1));
		sfx.m_deathSFX = Host.Prefab(() => Stage("Death", 0.5f));
		return sfx;
	}

	//////////////////////////////////////////////////////////////////////////
	// Levels
	//////////////////////////////////////////////////////////////////////////
	static void Prototype()
	{
		GameObject root = Root("BattleRoot");
		// The player is built into the level by UnitWithSkin and tagged Player; it is not loaded
		// from a prefab.
		XUnit player = UnitWithSkin("PlayerUnit");
		player.transform.parent = root.transform;
		Obj("PlayerController", root.transform).AddComponent<XPlayerController>().m_unit = player;

		GameObject rig = Obj("CameraRig", root.transform, typeof(XCamera));
		GameObject cam = Obj("MainCamera", rig.transform, typeof(Camera));
		// Tagged MainCamera, the tag that Unity's Camera.main searches for.
		cam.tag = "MainCamera";
		GameObject director = Obj("Director", root.transform);
		Obj("CameraRange", director.transform, typeof(XCameraRange));
		director.AddComponent<XDirector>().m_camera = rig.GetComponent<XCamera>();

		GameObject treasure = Obj("Treasure", root.transform);
		treasure.transform.position = new Vector3(0, 0, 40);
		Text("TreasureText", treasure.transform, string.Empty).gameObject.AddComponent<XFaceToCamera>();
		XMoneyTreasure money = treasure.AddComponent<XMoneyTreasure>();
		money.GetComponent<SphereCollider>().radius = 10;
		// Start registered CoinSFX before any level loads; if the loaded object were not an XSFX,
		// the as cast would give null.
		money.m_sfx = Resources.Load(XResourcePaths.m_sfx + "CoinSFX") as XSFX;
		money.m_lifeTime = 60;

		XNPCInfo npc = Obj("NPC", root.transform).AddComponent<XNPCInfo>();
		// The NPC's unit is a prefab tagged Enemy, while its skin and weapon are prefabs
		// registered in Start.
		npc.m_unit = Host.Prefab(() => Unit("Enemy", "Enemy"));
		npc.m_skin = Resources.Load(XResourcePaths.m_skin + "WuBaJingSkin2") as XSkin;
		npc.m_weapon = Resources.Load(XResourcePaths.m_weapon + "Spear_2") as XWeapon;
		root.AddComponent<XBattleRoot>();
	}

	static void UnitMainScene()
	{
		UnitMain main = Root("UnitMain").AddComponent<UnitMain>();
		// UnitMain gets its unit wrapped by Host.Prefab, while UnitEXMain below gets one built
		// directly into its level.
		main.m_unit = Host.Prefab(() => UnitWithSkin("Unit"));
		main.m_weapon = Resources.Load(XResourcePaths.m_weapon + "Glove_1") as XWeapon;
	}

	static void UnitEXMainScene()
	{
		UnitEXMain main = Root("UnitEXMain").AddComponent<UnitEXMain>();
		main.m_unit = UnitWithSkin("Unit");
		main.m_weapon = Resources.Load(XResourcePaths.m_weapon + "Stick_2") as XWeapon;
	}

	/// <summary>A unit that comes with its skin, as a unit prefab made in the editor does.</summary>
	static XUnit UnitWithSkin(string name)
	{
		XUnit unit = Unit(name, "Player");
		// The skin becomes a child of the unit and is named after it, e.g. UnitSkin for Unit.
		Skin(name + "Skin").transform.parent = unit.transform;
		return unit;
	}
}
