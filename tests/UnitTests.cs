/*
 * Exercises units, NPCs, effects, treasure and small display parts. Battle starts the game and
 * moves into the battle level. Log swaps Console.Out for a StringWriter while the action runs and
 * returns what it wrote, so tests can check the NPC warnings.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class UnitTests
{
	static void Battle()
	{
		Play.Start();
		Play.Run("tap BattleButton", "step 8");
	}

	static string Log(Action a)
	{
		TextWriter old = System.Console.Out;
		StringWriter w = new StringWriter();
		System.Console.SetOut(w);
		a();
		System.Console.SetOut(old);
		return w.ToString();
	}

	[Fact]
	public void UnitScenesDriveAUnitFromTheKeyboard()
	{
		Play.Start();
		// Holding E and R for one step on the keyboard unit scene arms a light attack, with the
		// glove attached to the unit.
		Play.Run("level UnitMain", "step 1", "key E down", "key R down", "step 1");
		XUnit u = Play.Find<XUnit>("Unit(Clone)");
		Assert.Equal(u.transform, u.weapon.transform.parent);
		Assert.Equal("Glove_1(Clone)", u.weapon.name);
		Assert.Equal(XAttackType.LIGHT_ATTACK, u.attackType);
		Play.Run("key E up", "key R up", "step 20");
		Assert.Equal(AnimState.NORMAL, u.animState);
		// Holding R while pushing Vertical for 30 steps gives a heavy attack and moves the unit to
		// z 100, compared to two decimals.
		Play.Run("key R down", "axis Vertical 1", "step 30");
		Assert.Equal(XAttackType.HEAVY_ATTACK, u.attackType);
		Assert.Equal(100, u.transform.position.z, 2);

		Play.Run("level UnitEXMain", "axis Vertical -1", "step 3");
		u = Play.Find<XUnit>("Unit");
		Assert.Equal("Stick_2(Clone)", u.weapon.name);
		Assert.Equal(Vector3.zero, u.transform.position);
		// On the EX scene, three steps with S and A held move the unit 10 back on z, turn it to
		// face -z and put it in ATTACK.
		Play.Run("key S down", "key A down", "step 3");
		Assert.Equal(new Vector3(0, 0, -10), u.transform.position);
		Assert.Equal(new Vector3(0, 0, -1), u.transform.forward);
		Assert.Equal(AnimState.ATTACK, u.animState);
	}

	[Fact]
	public void NPCMakesItsUnitWithSkinAndWeapon()
	{
		Battle();
		// A complete NPC must build with no warning, a skin child, its weapon, and HP and MP
		// scales of 1.
		string log = Log(() => Play.Run("send NPC InstantiateUnit"));
		Assert.DoesNotContain("Warning", log);
		XUnit u = Play.Find<XUnit>("Enemy(Clone)");
		Assert.Equal("WuBaJingSkin2(Clone)", u.GetComponentInChildren<XSkin>().name);
		Assert.Equal(u.transform, u.GetComponentInChildren<XSkin>().transform.parent);
		Assert.Equal("Spear_2(Clone)", u.weapon.name);
		Assert.Equal(1, u.unitAttributeOp.currentHPScale);
		Assert.Equal(1, u.unitAttributeOp.currentMPScale);
	}

	[Fact]
	public void NPCWithoutWeaponOrSkinWarns()
	{
		Battle();
		XNPCInfo npc = Play.Find<XNPCInfo>("NPC");
		XWeapon w = npc.m_weapon;
		npc.m_weapon = null;
		XUnit u = null;
		// Without a weapon the unit is still made, with its skin and a null weapon. Without a skin
		// there is no skin child, and the weapon stays null even though it was restored.
		Assert.Contains("Warning: XNPC::InstanceUnit: This unit doesn't have any weapon!!", Log(() => u = npc.InstantiateUnit()));
		Assert.NotNull(u.GetComponentInChildren<XSkin>());
		Assert.Null(u.weapon);

		npc.m_skin = null;
		npc.m_weapon = w;
		Assert.Contains("Warning: XNPC::InstanceUnit: This unit doesn't have any skin!!", Log(() => u = npc.InstantiateUnit()));
		Assert.Null(u.GetComponentInChildren<XSkin>());
		Assert.Null(u.weapon);
		Assert.Equal(1, u.unitAttributeOp.currentHPScale);
	}

	[Fact]
	public void EffectPlaysItsStagesAndGoes()
	{
		Play.Start();
		XSFX s = XMain.instance.sfxManager.Create("CoinSFX", new Vector3(1, 2, 3), 1);
		Assert.Equal(new Vector3(1, 2, 3), s.transform.position);
		Assert.Equal(SFXState.BirthState, s.state);
		s.color = Color.red;
		Assert.Equal(Color.red, s.GetComponentInChildren<ParticleSystem>().renderer.material.GetColor("_TintColor"));
		// Sixteen steps take the effect from its birth stage to its stand stage.
		Play.Steps(16);
		Assert.Equal(SFXState.StandState, s.state);
		int deaths = 0;
		s.SetTempOnDeathHandler(x => deaths++);
		// Calling PlayDeath twice plays the death sound twice but calls the temporary handler
		// once. It leaves the state NonState with no live particles.
		s.PlayDeath();
		Play.Steps(16);
		s.PlayDeath();
		Play.Steps(16);
		Assert.Equal(1, deaths);
		Assert.Equal(SFXState.NonState, s.state);
		Assert.Equal("CoinSFXBirth CoinSFXStand CoinSFXDeath CoinSFXDeath", string.Join(" ", s.GetComponent<AudioSource>().played.ConvertAll(c => c.name)));
		Assert.All(s.GetComponentsInChildren<ParticleEmitter>(true), e => Assert.Equal(0, e.particleCount));
		s.StopAll();
		XSFX t = XMain.instance.sfxManager.Create("CoinSFX", Vector3.zero, 1);
		t.Detach();
		Play.Steps(1);
		// After one step both effects compare equal to null, as destroyed Unity objects do.
		Assert.True(s == null && t == null);
		XMain.instance.sfxManager.Delete(t);
	}

	[Fact]
	public void EffectWithoutBirthStagePlaysTheStandSound()
	{
		Play.Start();
		((XSFX)Resources.Load(XResourcePaths.m_sfx + "CoinSFX")).m_birthSFX = null;
		XSFX s = XMain.instance.sfxManager.Create("CoinSFX", Vector3.zero, 1);
		Play.Steps(1);
		Assert.Equal(SFXState.StandState, s.state);
		// With the birth stage removed from the prefab, the effect is in its stand stage after one
		// step, and the stand sound plays first.
		Assert.Equal("CoinSFXStand", s.GetComponent<AudioSource>().played[0].name);
	}

	[Fact]
	public void PlayerPicksUpTheTreasureOnce()
	{
		Battle();
		Assert.True(Play.Shown("CoinSFX(Clone)"));
		// Pressing the pad at 480, 400 for 9 steps brings the player to the treasure: 100 money, a
		// +100 text and the coin effect gone.
		Play.Run("press DirPad 480 400", "step 9", "release DirPad");
		Assert.Equal(100, XMain.instance.commonData.totalMoney);
		Assert.Equal("+100", Play.Text("TreasureText"));
		Assert.False(Play.Shown("CoinSFX(Clone)"));
		GameObject treasure = GameObject.Find("Treasure");
		// A second trigger from the player must not pay again. The treasure then rises above 0.4
		// within 15 steps and is gone 16 steps later.
		treasure.SendMessage("OnTriggerEnter", Play.Find<Collider>("PlayerUnit"));
		Assert.Equal(100, XMain.instance.commonData.totalMoney);
		Play.Run("step 15");
		Assert.True(treasure.transform.position.y > 0.4f);
		Play.Run("step 16");
		Assert.False(Play.Shown("Treasure"));
	}

	[Fact]
	public void TreasureLifetimeAndAnEnemyTouch()
	{
		Battle();
		// Left alone for 1805 steps, the treasure and its coin effect go. With the enemy placed at
		// z 40 they stay, nothing is paid and the text stays off.
		Play.Steps(1805);
		Assert.False(Play.Shown("Treasure") || Play.Shown("CoinSFX(Clone)"));

		Battle();
		Play.Run("send NPC InstantiateUnit");
		GameObject.Find("Enemy(Clone)").transform.position = new Vector3(0, 0, 40);
		Play.Steps(1805);
		Assert.True(Play.Shown("Treasure") && Play.Shown("CoinSFX(Clone)"));
		Assert.Equal(0, XMain.instance.commonData.totalMoney);
		Assert.False(Play.Find<SpriteText>("TreasureText").enabled);
	}

	[Fact]
	public void SmallParts()
	{
		Play.Start();
		XDisplayObject bg = Play.Find<XDisplayObject>("Background");
		bg.Display(new Vector3(1, 2, 3));
		// Display keeps x and y but sets z to 0. Dismiss moves the object back to the origin.
		Assert.Equal(new Vector3(1, 2, 0), bg.transform.localPosition);
		bg.Dismiss();
		Assert.Equal(Vector3.zero, bg.transform.localPosition);
		Play.Find<XDataSlotPanelOperator>("DataSlotPanel").enabled = false;
		Assert.False(Play.Shown("DataSlotText"));

		Battle();
		Transform text = GameObject.Find("TreasureText").transform;
		// The treasure text faces the camera: its forward equals the unit direction from the text
		// to the camera.
		Assert.Equal((Camera.main.transform.position - text.position).normalized, text.forward);
	}
}
