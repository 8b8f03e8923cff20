/*
 * Covers the login level: the loading bar, the blinking start button, the exit box, the profile
 * slots and their icons, page moves, leaving the level and the money events. Tests seed prefs
 * through Prefs, which returns a temporary file path, and reach the shared common data through
 * Data. The message box runs only the handler of whoever opened it last.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoginTests
{
	static XCommonData Data { get { return XMain.instance.commonData; } }

	static string Prefs(string text)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, text);
		return path;
	}

	static float Alpha()
	{
		return Play.Find<UIButton>("StartButton").Color.a;
	}

	/// <summary>
	/// Reports whether icon number icon of slot button slot is active in the hierarchy, so a hidden
	/// parent also counts as off.
	/// </summary>
	static bool Icon(int slot, int icon)
	{
		return Play.Find<XButton>("Slot" + slot).m_icons[icon].gameObject.activeInHierarchy;
	}

	[Fact]
	public void StartLoadsBehindTheBarThenShowsTheStartScreen()
	{
		Scenes.Start(Prefs("MONEY=77\n"));
		UIProgressBar bar = null;
		// Each single step moves the bar a quarter: 0, 0.25, 0.5 and 0.75, with the start page
		// still hidden. The fifth step reaches 1 and shows the login.
		for (int i = 0; i < 4; i++)
		{
			Play.Steps(1);
			bar = Play.Find<UIProgressBar>("LoadingBar");
			Assert.Equal(i / 4f, bar.Value);
			Assert.False(Play.Shown("StartPage"));
		}
		Play.Steps(1);
		Assert.Equal("Login", Application.loadedLevelName);
		Assert.Equal(1, bar.Value);
		Assert.False(Play.Shown("LoadingPanel"));
		Assert.True(Play.Shown("StartPage"));
		Assert.Equal("77", Play.Text("LoginMoney"));
	}

	[Fact]
	public void StartButtonBlinksInScaledTimeAndHides()
	{
		Play.Start();
		// The button flips every 23 steps: alpha is 1 through step 22, 0 from step 23 through 46,
		// and 1 again at step 47.
		Play.Steps(22);
		Assert.Equal(1, Alpha());
		Play.Steps(1);
		Assert.Equal(0, Alpha());
		Play.Steps(23);
		Assert.Equal(0, Alpha());
		Play.Steps(1);
		Assert.Equal(1, Alpha());
		// With timeScale 0 the blink stops, so it follows scaled time, not the step count.
		Time.timeScale = 0;
		Play.Steps(30);
		Assert.Equal(1, Alpha());

		Play.Run("tap StartButton");
		Assert.False(Play.Shown("StartButton"));
		Play.Run("tap BackButton");
		Assert.True(Play.Shown("StartButton"));
	}

	[Fact]
	public void ExitBoxNoHidesOkOpensTheAddressAndQuitsSaving()
	{
		string prefs = Play.Start();
		Data.totalMoney = 5;
		Play.Run("tap ExitButton");
		Assert.StartsWith("Are you sure you want\nto exit", Play.Text("Message"));
		Play.Run("tap NoButton");
		Assert.False(Play.Shown("MessageBox"));
		Assert.False(Host.quit);

		// Yes must open the address, quit the host and write the money to the prefs file.
		Play.Run("tap ExitButton", "tap YesButton");
		Assert.Contains("viewform", Application.openedURL);
		Assert.True(Host.quit);
		Assert.Contains("MONEY=5", File.ReadAllLines(prefs));
	}

	[Fact]
	public void SlotsShowTheirStateAndActOnATap()
	{
		Play.Start(Prefs("STATE0=0\nLV0=3\n"));
		Assert.Equal("LV3", Play.Text("Slot0Label"));
		// Slot 0, saved with STATE0=0, shows icon 1. Empty slot 1 shows icon 0. Slot 2 shows icon
		// 2 and not icon 0.
		Assert.True(Icon(0, 1) && Icon(1, 0) && Icon(2, 2) && !Icon(2, 0));

		Play.Run("tap Slot0");
		Assert.True(Play.Shown("WuBaJing(Clone)"));
		Assert.False(Play.Shown("CharItem0"));
		Play.Run("tap Slot1");
		Assert.False(Play.Shown("WuBaJing(Clone)"));
		Assert.True(Play.Shown("CharItem0"));
		Play.Run("tap Slot0");
		Assert.True(Play.Shown("WuBaJing(Clone)"));
		// A profile made again in a used slot shows the new character, not the old one.
		Play.Run("tap CreateButton", "step 1");
		Assert.True(Play.Shown("8000001(Clone)") && !Play.Shown("WuBaJing(Clone)"));

		Play.Run("tap Slot2");
		// Slot 2 asks for payment before use. Yes turns it EMPTY, switches its icon to 0 and makes
		// it the current slot.
		Assert.Equal("Cost 100000 to Play or not", Play.Text("Message"));
		Play.Run("tap YesButton");
		Assert.False(Play.Shown("MessageBox"));
		Assert.True(Icon(2, 0));
		Assert.Equal(XDataSlot.State.EMPTY, Data.GetDataSlot(2).m_state);
		Assert.Equal(2, Data.m_currentSlotDataIndex);
	}

	[Fact]
	public void CreateThenDeleteAProfile()
	{
		Play.Start();
		Play.Run("tap Slot1", "tap CreateButton");
		Assert.Equal(XDataSlot.State.USED, Data.GetDataSlot(1).m_state);
		Assert.Equal("LV1", Play.Text("Slot1Label"));

		Play.Run("tap DeleteButton");
		Assert.Equal("Are you sure to delete this profile?", Play.Text("Message"));
		Play.Run("tap NoButton");
		Assert.Equal(XDataSlot.State.USED, Data.GetDataSlot(1).m_state);

		Play.Run("tap DeleteButton", "tap YesButton");
		Assert.Equal(XDataSlot.State.EMPTY, Data.GetDataSlot(1).m_state);
		Assert.False(Play.Shown("Slot1Label"));
		Assert.True(Icon(1, 0) && Play.Shown("CharItem0"));
		// ResetCurrentSlot clears the free skill points, here from 3 to 0.
		Data.SkillPoint = 3;
		Data.ResetCurrentSlot();
		Assert.Equal(0, Data.SkillPoint);
	}

	[Fact]
	public void OptionAndCreditsScreensAndBack()
	{
		Play.Start();
		string[] steps = { "OptionButton", "OptionPage", "OptionCreditsButton", "CreditsPage",
			"CreditsBackButton", "OptionPage", "OptionBackButton", "StartPage", "CreditsButton", "CreditsPage" };
		// steps pairs each button with the one page that must be the only one shown after its tap.
		for (int i = 0; i < steps.Length; i += 2)
		{
			Play.Run("tap " + steps[i]);
			foreach (string page in new string[] { "StartPage", "OptionPage", "CreditsPage" })
			{
				Assert.Equal(page == steps[i + 1], Play.Shown(page));
			}
		}
	}

	[Fact]
	public void LeavingTheLoginUnloadsItsPanel()
	{
		Play.Start();
		Camera cam = Play.Find<Camera>("CharCamera");
		// The login panel sets up the character camera. After coming back, the new panel must do
		// it again, which the width of 200 checks.
		Assert.Equal(new Rect(300, 100, 200, 300), cam.pixelRect);
		Assert.Equal(new Vector3(0, 1080, -250), cam.transform.localPosition);
		GameObject login = GameObject.Find("LoginPanel(Clone)");
		Play.Run("tap LobbyButton", "step 6");
		Assert.Equal("Lobby", Application.loadedLevelName);
		Assert.True(Play.Shown("LobbyPanel"));
		Assert.True(login == null);

		// Back at the login, the unloaded panel's handlers are gone and the new one sets the camera up.
		XMain.instance.stageManager.stage = GameStage.LOGIN_STAGE;
		Play.Steps(6);
		Assert.True(Play.Shown("StartPage"));
		Assert.Equal(200, Play.Find<Camera>("CharCamera").pixelRect.width);

		// The panel is found again because the one seen before was destroyed when the lobby
		// loaded.
		login = GameObject.Find("LoginPanel(Clone)");
		Play.Run("tap BattleButton", "step 6");
		Assert.Equal("Prototype", Application.loadedLevelName);
		Assert.True(Play.Shown("BattlePanel"));
		Assert.True(login == null);
	}

	[Fact]
	public void HiddenMessageBoxForgetsEarlierCallers()
	{
		Play.Start();
		// Only the last opener's handler may run. Yes after tapping slot 3 empties slot 3, while
		// the exit and slot 2 requests answered No cause no quit, no opened address, and slot 2
		// stays LOCKED.
		Play.Run("tap ExitButton", "tap NoButton", "tap Slot2", "tap NoButton", "tap Slot3", "tap YesButton");
		Assert.False(Host.quit);
		Assert.Null(Application.openedURL);
		Assert.Equal(XDataSlot.State.LOCKED, Data.GetDataSlot(2).m_state);
		Assert.Equal(XDataSlot.State.EMPTY, Data.GetDataSlot(3).m_state);
	}

	[Fact]
	public void MoneyEventsGetTheDifferenceAndTheTotal()
	{
		Play.Start();
		int earned = 0, total = 0;
		Data.totalMoney = 100;
		Data.m_earnMoneyEvent += m => earned = m;
		Data.m_costMoneyEvent += t => total = t;
		// m_earnMoneyEvent gets the new total minus the old one: 100 to 120 gives 20, then 120 to
		// 50 gives -70. m_costMoneyEvent gets the new total each time.
		Data.totalMoney = 120;
		Assert.Equal(20, earned);
		Assert.Equal(120, total);
		Assert.Equal("120", Play.Text("LoginMoney"));
		Data.totalMoney = 50;
		Assert.Equal(-70, earned);
		Assert.Equal(50, total);
		Assert.Equal("50", Play.Text("LoginMoney"));
	}
}
