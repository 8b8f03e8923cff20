/*
 * Battle scene tests. Each test starts the game with Play, taps into a battle, then scripts taps,
 * presses, drags, sent messages and frame steps. It then checks the HUD, info bar, message board,
 * pause, help and result windows, game pad and camera rig. The checks read shown texts, bar
 * values, the player unit, and the static state of Time, Gizmos and Application. Expected
 * positions are written in Vector3's short text form, as in (35, 0, -9).
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static XHUD Battle(int money = 0)
	{
		Play.Start();
		XMain.instance.commonData.totalMoney = money;
		Play.Run("tap BattleButton", "step 8");
		return Play.Find<XHUD>("HUD");
	}

	static XUnit Unit()
	{
		return XBattleRoot.instance.playerController.m_unit;
	}

	static string Bar(string name)
	{
		UIProgressBar b = Play.Find<UIProgressBar>(name);
		return b.Value.ToString("0.00") + (b.Color == Color.white ? "" : " flash");
	}

	[Fact]
	public void HudShowsRoundEnemiesMoneyTimeAndResetsOnEnable()
	{
		Battle(4321);
		Assert.Equal("4321", Play.Text("Money"));
		Play.Run("send HUD set_round 3", "send HUD set_totalEnemy 10", "send HUD set_enemyCount 4", "send HUD set_time 125",
			"send InfoBar ChangeHPCallback null 30 120");
		Assert.Equal(new[] { "Round 3", "4/10", "02:05" }, new[] { Play.Text("Round"), Play.Text("EnemyCount"), Play.Text("TimeValue") });

		XMain.instance.commonData.totalMoney = 50;
		// Leaving through the result window to the lobby and playing again gives a fresh HUD:
		// money of 50, time 00:00, an empty HP text and an empty HP bar.
		Play.Run("send GameResultWindow Show true", "tap BackToLobbyButton", "step 8", "tap PlayButton", "step 8");
		Assert.Equal(new[] { "50", "00:00", "" }, new[] { Play.Text("Money"), Play.Text("TimeValue"), Play.Text("HP") });
		Assert.Equal("0.00", Bar("HpBar"));
	}

	[Fact]
	public void HudCapsMoneyAndShowsMinutesPastNine()
	{
		Battle();
		// 1000000 has more than six digits, so it shows as 999999. 754 seconds is 12 minutes 34
		// seconds, so minutes above nine keep both digits.
		Play.Run("send HUD set_money 1000000", "send HUD set_time 754");
		Assert.Equal("999999", Play.Text("Money"));
		Assert.Equal("12:34", Play.Text("TimeValue"));
	}

	[Fact]
	public void ComboCountsHitsAndSettlesAfterTheIdleTime()
	{
		XHUD hud = Battle();
		int settled = 0;
		hud.m_settleComboEvent += n => settled = n;
		// Two hits 60 frames apart still count as one combo, so the idle time is longer than 60
		// frames.
		Play.Run("send HUD OnHitCallback", "step 60", "send HUD OnHitCallback");
		Assert.Equal("2 Combo", Play.Text("Combo"));
		Assert.Equal("2 Combo", Play.Text("Combo_"));
		Play.Steps(60);
		Assert.True(Play.Shown("ComboPanel"));
		Assert.Equal(0, settled);
		// 32 more frames, 92 after the last hit, pass the idle time. The event reports the count
		// of 2 and the panel hides, and the next hit starts again at 1.
		Play.Steps(32);
		Assert.Equal(2, settled);
		Assert.False(Play.Shown("ComboPanel"));
		Play.Run("send HUD OnHitCallback");
		Assert.Equal("1 Combo", Play.Text("Combo"));
	}

	[Fact]
	public void InfoBarShowsBarsTextsLevelAndFlashesFullMp()
	{
		Battle();
		Play.Run("send InfoBar ChangeHPCallback null 30 120", "send InfoBar ChangeMPCallback null 50 50", "send InfoBar ChangeEXPCallback null 25 100",
			"send InfoBar OnLvUpCallback null 7");
		Assert.Equal(new[] { "30/120", "50/50", "Lv\n7" }, new[] { Play.Text("HP"), Play.Text("MP"), Play.Text("LV") });
		Assert.Equal(new[] { "0.25", "1.00 flash", "0.25" }, new[] { Bar("HpBar"), Bar("MpBar"), Bar("ExpBar") });
		// The full MP bar loses the flash colour after two steps and has it again two steps later.
		// At 20/50, which is 0.40, the bar stays white.
		Play.Steps(2);
		Assert.Equal("1.00", Bar("MpBar"));
		Play.Steps(2);
		Assert.Equal("1.00 flash", Bar("MpBar"));
		Play.Run("send InfoBar ChangeMPCallback null 20 50", "step 4");
		Assert.Equal("0.40", Bar("MpBar"));

		Play.Run("send InfoBar ClearInfo");
		Assert.Equal(new[] { "0.00", "0.00", "0.00" }, new[] { Bar("HpBar"), Bar("MpBar"), Bar("ExpBar") });
		Assert.Equal("", Play.Text("HP"));
		Assert.Equal("20/50", Play.Text("MP"));
	}

	[Fact]
	public void UnitHpBarFollowsValueFlagAndSetting()
	{
		XHUD hud = Battle();
		Play.Run("send HUD CreateProgressBar", "send HPBar(Clone) ChangeValueCallback null 30 120");
		XProgressBar bar = Play.Find<XProgressBar>("HPBar(Clone)");
		Assert.Equal("0.25", Bar("HPBar(Clone)"));
		Assert.False(Play.Shown("Flag"));
		Play.Run("send HPBar(Clone) set_showFlag true");
		Assert.True(Play.Shown("Flag"));

		// Turning the setting off drops the bar from the drawn screen on the next frame, and
		// turning it back on draws it again at 0.25.
		XMain.instance.m_setting.m_showHPProgress = false;
		Play.Steps(1);
		Assert.DoesNotContain("HPBar(Clone): bar", Program.Screen());
		XMain.instance.m_setting.m_showHPProgress = true;
		Play.Steps(1);
		Assert.Contains("HPBar(Clone): bar 0.25", Program.Screen());
		XProgressBar kept = bar;
		// DeleteProgressBar nulls the caller's variable through ref. After one frame the object is
		// destroyed, so another reference to it compares equal to null through Object's ==.
		hud.DeleteProgressBar(ref bar);
		Play.Steps(1);
		Assert.Null(bar);
		Assert.True(kept == null);
	}

	[Fact]
	public void MessageBoardPlaysRound1ReadyFightThenEndsOnce()
	{
		Battle();
		AudioSource audio = Play.Find<AudioSource>("UI");
		int ends = 0;
		Play.Find<XMessageBoard>("MessageBoard").SetTempTheEndDelegate(() => ends++);
		// Counted from this Play call, the frame totals are 29, 31, 60, 63, 92 and 96. Ready
		// appears with its clip at 31, Fight appears with its clip at 63, and at 96 nothing is
		// shown and the end delegate has run once.
		Play.Run("send MessageBoard Play Round1");
		// Frames to step, then the panel shown, the UI clips played and the end calls.
		foreach ((int steps, string panel, string clips, int end) in new[] { (29, "Round1", "", 0), (2, "Ready", "Ready", 0),
			(29, "Ready", "Ready", 0), (3, "Fight", "ReadyFight", 0), (29, "Fight", "ReadyFight", 0), (4, null, "ReadyFight", 1) })
		{
			Play.Steps(steps);
			Assert.Equal(panel, new[] { "Round1", "Ready", "Fight" }.FirstOrDefault(p => Play.Shown(p + "Panel")));
			Assert.Equal(clips, string.Concat(audio.played.ConvertAll(c => c.name)));
			Assert.Equal(end, ends);
		}

		// Each message is shown by 29 frames and hidden by 32. The end delegate is not called
		// again, so its count stays 1.
		foreach (string msg in new[] { "YouWin", "YouLose" })
		{
			Play.Run("send MessageBoard Play " + msg, "step 29");
			Assert.Equal(msg, Play.Text(msg + "Text"));
			Play.Steps(3);
			Assert.False(Play.Shown(msg + "Panel"));
		}
		Assert.Equal(1, ends);

		// An end delegate that starts the next sequence and waits for its end.
		XMessageBoard board = Play.Find<XMessageBoard>("MessageBoard");
		// The end delegate starts YouWin and sets a new delegate. YouLose ends within 33 frames,
		// and YouWin's own end, 33 frames later, calls the new delegate, bringing the count to
		// two.
		board.SetTempTheEndDelegate(() => { board.Play(XMessageBoard.XMessage.YouWin); board.SetTempTheEndDelegate(() => ends++); });
		Play.Run("send MessageBoard Play YouLose", "step 33");
		Assert.True(Play.Shown("YouWinPanel"));
		Play.Steps(33);
		Assert.False(Play.Shown("YouWinPanel"));
		Assert.Equal(2, ends);
	}

	[Fact]
	public void PauseFreezesResumesOpensHelpAndLeavesForLogin()
	{
		XHUD hud = Battle();
		Play.Run("tap MenuButton");
		Assert.Equal(0, Time.timeScale);
		Assert.True(hud.virtualGamePad.Pause);
		Assert.True(Play.Shown("PauseWindow"));
		Assert.False(Play.Shown("MenuButton"));
		Play.Run("tap ResumeButton");
		Assert.Equal(1, Time.timeScale);
		Assert.False(hud.virtualGamePad.Pause || Play.Shown("PauseWindow"));
		Assert.True(Play.Shown("MenuButton"));

		Play.Run("tap MenuButton", "tap OptionsButton");
		Assert.False(Play.Shown("PauseWindow"));
		Play.Run("tap HelpCloseButton");
		Assert.True(Play.Shown("PauseWindow") && !Play.Shown("HelpWindow"));
		Play.Run("tap PauseMenuButton");
		Assert.Equal("Are you sure?", Play.Text("Message"));
		Play.Run("tap YesButton", "step 8");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Login", Application.loadedLevelName);
		Assert.Equal(GameStage.LOGIN_STAGE, XMain.instance.stageManager.stage);
	}

	[Fact]
	public void PausedGamePadIgnoresInput()
	{
		XHUD hud = Battle();
		Play.Run("tap MenuButton", "press DirPad 480 400", "tap AttackButton", "step 1");
		Assert.Equal(Vector3.zero, hud.virtualGamePad.direction);
		Assert.Equal(AnimState.NORMAL, Unit().animState);
	}

	[Fact]
	public void HelpPagesStopAtTheEndsAndCloseRunsItsDelegateOnce()
	{
		Battle();
		// Back on page 1 and three nexts toward page 3 both stop at the ends. The page number
		// string marks the current page among dots.
		Play.Run("send HelpWindow Show true", "tap HelpBackButton");
		Assert.Equal("1  .  .  ", Play.Text("PageNum"));
		Assert.True(Play.Shown("Page1"));
		Play.Run("tap HelpNextButton", "tap HelpNextButton", "tap HelpNextButton");
		Assert.Equal(".  .  3  ", Play.Text("PageNum"));
		Assert.True(Play.Shown("Page3") && !Play.Shown("Page2"));
		Play.Run("tap HelpBackButton");
		Assert.Equal(".  2  .  ", Play.Text("PageNum"));

		int closed = 0;
		Play.Find<XHelpWindow>("HelpWindow").SetTemplateOnCloseDelegate(() => closed++);
		// The close delegate runs on this close only. Reopening resets to page 1, and closing
		// again leaves the count at 1.
		Play.Run("tap HelpCloseButton");
		Assert.False(Play.Shown("HelpWindow"));
		Play.Run("send HelpWindow Show true");
		Assert.Equal("1  .  .  ", Play.Text("PageNum"));
		Play.Run("tap HelpCloseButton");
		Assert.Equal(1, closed);
	}

	[Fact]
	public void ResultWindowStopsThePadAndLeavesForLobbyOrLogin()
	{
		XHUD hud = Battle();
		int shown = 0;
		hud.gameResultWindow.m_showWindowEvent += () => shown++;
		// The result window disables the player's pad, so holding a direction for three frames
		// leaves the unit at the origin.
		Play.Run("send GameResultWindow Show true", "press DirPad 480 400", "step 3", "release DirPad");
		Assert.Equal(1, shown);
		Assert.False(XBattleRoot.instance.playerController.enableGamePad);
		Assert.Equal(Vector3.zero, Unit().transform.position);
		Play.Run("tap BackToLobbyButton", "step 8");
		Assert.Equal(GameStage.LOBBY_STAGE, XMain.instance.stageManager.stage);
		Assert.True(Play.Shown("LobbyPanel"));

		Play.Run("tap PlayButton", "step 8", "send GameResultWindow Show true", "tap FeedbackButton", "step 8");
		Assert.Contains("FEEDBACK_FORM_KEY", Application.openedURL);
		Assert.Equal("Login", Application.loadedLevelName);
	}

	[Fact]
	public void GamePadThumbDirectionAndButtonsDriveThePlayer()
	{
		XHUD hud = Battle();
		Transform thumb = GameObject.Find("Thumb").transform;
		// 515 is 35 pixels right of the centre of the 960 by 640 camera rectangle. The reach is
		// 70, shown when the later drag 580 pixels up is held at 70, so the direction's length is
		// 35/70, which is 0.5.
		Play.Run("press DirPad 515 320");
		Assert.Equal("(35, 0, -9)", thumb.position.ToString());
		Assert.Equal(0.5f, hud.virtualGamePad.direction.magnitude, 3);
		Play.Run("drag DirPad 480 900", "step 3");
		Assert.Equal("(0, 70, -9)", thumb.position.ToString());
		Assert.Equal("(0, 0, 10)", Unit().transform.position.ToString());
		Play.Run("release DirPad");
		Assert.Equal("(0, 0, -4)", thumb.localPosition.ToString());
		Assert.Equal(Vector3.zero, hud.virtualGamePad.direction);

		XButtonState attack = hud.virtualGamePad.GetButtonState(XGamePadButtonType.ATTACK);
		// m_down lasts only for the press frame. After one step the unit is in a light attack and
		// only the hold remains, and the release sets m_up.
		Play.Run("press AttackButton 0 0");
		Assert.True(attack.m_down && attack.IsHold());
		Play.Run("step 1");
		Assert.Equal(XAttackType.LIGHT_ATTACK, Unit().attackType);
		Assert.True(attack.IsHold() && !attack.m_down);
		Play.Run("release AttackButton");
		Assert.True(attack.m_up && !attack.IsHold());
	}

	[Fact]
	public void CameraFollowsInsideItsRangeShakesAndDrawsIt()
	{
		Battle();
		Transform rig = GameObject.Find("CameraRig").transform, cam = GameObject.Find("MainCamera").transform;
		Assert.Equal("(0, 141.42, -141.42)", cam.position.ToString());
		// The second target is outside the follow range, so the rig stays at (20, 0, -30). The
		// third target moves x to 30 while z stays at -30.
		foreach ((Vector3 to, string at) in new[] { (new Vector3(20, 0, -30), "(20, 0, -30)"), (new Vector3(80, 0, -250), "(20, 0, -30)"),
			(new Vector3(30, 0, 10), "(30, 0, -30)") })
		{
			Unit().transform.position = to;
			Play.Steps(1);
			Assert.Equal(at, rig.position.ToString());
		}
		Vector3 still = cam.position;
		// A shake of 0.5 moves the camera 0.25 from rest on the first frame, and the camera is
		// back at rest 16 frames later.
		Play.Run("send CameraRig ShakeCamera 0.5", "step 1");
		Assert.Equal(0.25f, (cam.position - still).magnitude, 3);
		Play.Steps(16);
		Assert.Equal(still, cam.position);

		Play.Run("show");
		Assert.Equal(4, Gizmos.lines.Count);
		Assert.Equal("(50, 0, 5)(-50, 0, 5)", string.Concat(Gizmos.lines[0]));
	}
}
