/*
 * Drives the lobby through taps and steps, starting from a profile seeded in a temporary prefs
 * file. The tests check the money label, the stats page, moving to the login and battle levels,
 * skill point spending and the scene board. Each test starts with Lobby, which writes slot 0 and
 * its free points, selects the slot and enters the lobby. Lobby returns the shared common data, so
 * a test can change the money or compare committed slot values with what the labels show.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	// A saved profile in slot 0 (CON, DEX, INT, STR 1) with free points, selected, then the lobby.
	static XCommonData Lobby(int points)
	{
		string prefs = Path.GetTempFileName();
		// The point count goes straight into ASP0, so Lobby(3) opens the stats page with 3 points
		// to spend.
		File.WriteAllText(prefs, "STATE0=0\nASP0=" + points + "\n");
		Play.Start(prefs);
		Play.Run("tap Slot0", "tap LobbyButton", "step 6");
		return XMain.instance.commonData;
	}

	static XCharLoader Loader()
	{
		return Play.Find<XCharLoader>("CharLoader");
	}

	[Fact]
	public void LobbyShowsMoneyStatsLoginAndBattle()
	{
		XCommonData data = Lobby(0);
		Assert.Equal("0", Play.Text("LobbyMoney"));
		// Setting totalMoney alone must refresh the lobby label, with no tap or step in between.
		data.totalMoney = 250;
		Assert.Equal("250", Play.Text("LobbyMoney"));

		Play.Run("tap CharPropButton");
		Assert.True(Play.Shown("CharPropPage") && !Play.Shown("ScenePage"));
		Assert.True(Loader().m_SlotChar[0].gameObject.active);
		Assert.Equal("250", Play.Text("PropMoney"));
		Play.Run("tap PropBackButton");
		Assert.True(Play.Shown("ScenePage") && !Play.Shown("CharPropPage"));

		Play.Run("tap LobbyBackButton", "step 6");
		Assert.Equal("Login", Application.loadedLevelName);
		Assert.True(Play.Shown("LoginPanel(Clone)") && !Play.Shown("LobbyPanel"));

		Play.Run("tap LobbyButton", "step 6", "tap CharPropButton", "tap PropBackButton");
		// The reference is kept so that, after the level change, the test can see the lobby
		// character was destroyed. A destroyed Unity object compares equal to null.
		XUnit unit = Loader().m_SlotChar[0];
		Play.Run("tap PlayButton", "step 6");
		Assert.True(unit == null && Loader().m_SlotChar[0] == null);
		Assert.Equal("Prototype", Application.loadedLevelName);
		Assert.True(Play.Shown("BattlePanel") && !Play.Shown("LobbyPanel"));

		// Back from the battle, the stats page loads the character again.
		Play.Run("step 2", "send GameResultWindow Show true", "tap BackToLobbyButton", "step 6", "tap CharPropButton");
		Assert.True(Loader().m_SlotChar[0].gameObject.active);
		Assert.Equal("1", Play.Text("CON"));
	}

	[Fact]
	public void SkillPointsSpendShowAndCommit()
	{
		XCommonData data = Lobby(3);
		// With 3 free points, adding CON and STR shows 2 and 2 and leaves 1 free. The slot data
		// still holds 1 until Apply commits it.
		Play.Run("tap CharPropButton", "tap AddCON", "tap AddSTR");
		Assert.Equal("2", Play.Text("CON"));
		Assert.Equal("2", Play.Text("STR"));
		Assert.Equal("1", Play.Text("DEX"));
		Assert.Equal("1", Play.Text("SkillPoint"));
		Assert.Equal(1, data.currentDataSlot.m_skillPoint.m_CON);

		Play.Run("tap ApplyButton");
		XSkillPoint unit = Loader().m_SlotChar[0].unitAttributeOp.unitAttribute.m_skillPoint;
		Assert.Equal(2, unit.m_CON);
		Assert.Equal(2, unit.m_STR);
		// Apply copies the pending values into both the loaded character and the slot data.
		Assert.Equal(2, data.currentDataSlot.m_skillPoint.m_CON);
		Assert.Equal(2, data.currentDataSlot.m_skillPoint.m_STR);
		Assert.Equal(1, data.SkillPoint);

		// Reopening drops what was not committed.
		Play.Run("tap AddDEX", "tap PropBackButton", "tap CharPropButton");
		Assert.Equal("1", Play.Text("DEX"));
		Assert.Equal("1", Play.Text("SkillPoint"));
		Assert.Equal(1, data.currentDataSlot.m_skillPoint.m_DEX);
	}

	[Fact]
	public void SkillPointsStopAtZeroCommitOnceAndHideButtons()
	{
		XCommonData data = Lobby(1);
		// With 1 free point the first AddCON spends it, so the second AddCON and the AddDEX change
		// nothing: CON 2, DEX 1, free 0.
		Play.Run("tap CharPropButton", "tap AddCON", "tap AddCON", "tap AddDEX");
		Assert.Equal("2", Play.Text("CON"));
		Assert.Equal("1", Play.Text("DEX"));
		Assert.Equal("0", Play.Text("SkillPoint"));

		// A second Apply must not add the same points again, so CON stays 2.
		Play.Run("tap ApplyButton", "tap ApplyButton");
		Assert.Equal(2, data.currentDataSlot.m_skillPoint.m_CON);
		Assert.Equal(2, Loader().m_SlotChar[0].unitAttributeOp.unitAttribute.m_skillPoint.m_CON);
		Assert.Equal(0, data.SkillPoint);

		// No free points: the add buttons are hidden and adding does nothing.
		Play.Run("tap PropBackButton", "tap CharPropButton");
		Assert.False(Play.Shown("AddCON") || Play.Shown("AddDEX") || Play.Shown("AddSTR"));
		XCharPropPanelOperator prop = Play.Find<XCharPropPanelOperator>("CharPropPage");
		// Called directly, the add methods still do nothing without free points, and Apply then
		// keeps STR 1 and CON 2.
		prop.AddSTR();
		prop.AddCON();
		Assert.Equal("1", Play.Text("STR"));
		Assert.Equal("2", Play.Text("CON"));
		Play.Run("tap ApplyButton");
		Assert.Equal(1, data.currentDataSlot.m_skillPoint.m_STR);
		Assert.Equal(2, data.currentDataSlot.m_skillPoint.m_CON);
	}

	[Fact]
	public void SceneBoardListsScenesAndDescribesTheSnappedOne()
	{
		Lobby(0);
		Assert.True(Play.Shown("Bamboo") && Play.Shown("Temple") && Play.Shown("Harbour"));
		// The first scene is described at start. Each scroll tap snaps to a neighbour, and that
		// scene's text replaces the description.
		Assert.Equal("Bamboo forest by day", Play.Text("SceneDescript"));
		Play.Run("tap ScrollRight");
		Assert.Equal("Temple in the hills", Play.Text("SceneDescript"));
		Play.Run("tap ScrollLeft");
		Assert.Equal("Bamboo forest by day", Play.Text("SceneDescript"));
	}
}
