/*
 * Checks that a created profile and the money survive a quit and restart on the same prefs file.
 * Also checks that the exp table reads levels from an XML text asset.
 */
using System;
using UnityEngine;
using Xunit;

public class ProfileTests
{
	[Fact]
	public void ProfilesSurviveARestart()
	{
		string prefs = Play.Start();
		Play.Run("tap Slot0", "tap CreateButton");
		XMain.instance.commonData.totalMoney = 1234;
		Play.Run("quit");

		Play.Start(prefs);
		Assert.Equal("1234", Play.Text("LoginMoney"));
		Assert.Equal("LV1", Play.Text("Slot0Label"));
		Assert.Equal(XDataSlot.State.USED, XMain.instance.commonData.GetDataSlot(0).m_state);
		// Slot 2 keeps its LOCKED state across the restart.
		Assert.Equal(XDataSlot.State.LOCKED, XMain.instance.commonData.GetDataSlot(2).m_state);
	}

	[Fact]
	public void ExpTableReadsLevelsAndRejectsARepeatedOne()
	{
		Play.Start();
		Resources.Register("Data/ExpTable", new TextAsset("<table><level num=\"1\" exp=\"0\"/><level num=\"2\" exp=\"100\"/></table>"));
		XExpTable table = new XExpTable();
		table.LoadFile("Data/ExpTable");
		Assert.Equal(100, table.GetExp(2));
		// An unlisted level gives -1, and a repeated num in one file throws ArgumentException.
		Assert.Equal(-1, table.GetExp(9));

		Resources.Register("Data/Twice", new TextAsset("<t><l num=\"2\" exp=\"5\"/><l num=\"2\" exp=\"6\"/></t>"));
		Assert.Throws<ArgumentException>(() => new XExpTable().LoadFile("Data/Twice"));
	}
}
