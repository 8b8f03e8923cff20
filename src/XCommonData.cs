/*
 * Holds four save slots plus the money total and persists them in PlayerPrefs under keys suffixed
 * by the slot index. The constructor fills every slot with defaults and selects slot 0. Load then
 * overwrites each slot's state and, for used slots, their stats, while Save writes every slot
 * back. SetCurrentDataSlot and ResetCurrentSlot change which slot SkillPoint reads and writes.
 */
using UnityEngine;

public class XDataSlot
{
	public enum State : int
	{
		USED,
		EMPTY,
		LOCKED
	}

	/// <summary>
	/// New slots start locked, and Load decides the real state per slot.
	/// </summary>
	public State m_state = State.LOCKED;
	public int m_level = 1;
	public int m_exp = 0;
	public int m_nonAllotSkillPoint = 0;
	public XSkillPoint m_skillPoint = new XSkillPoint();
	public string m_unit = "8000001";
	public string m_unitSkin = "WuBaJingSkin2";
	public string m_adoEye = string.Empty;
	public string m_adoBack = string.Empty;
	public string m_adoTail = string.Empty;
	public string m_weaponFire = "Stick_2";
	public string m_weaponLight = "Glove_1";
	public string m_weaponWater = "Spear_2";
}

[AddComponentMenu("ProjectX/SystemModule/XCommonData")]
public class XCommonData
{
	private int m_totalMoney = 0;
	private XDataSlot _m_currentDataSlot = null;

	public string m_loginScene = "Login";
	public string m_lobbyScene = "Lobby";
	public string m_battleScene = string.Empty;

	/// <summary>
	/// -1 means no slot was chosen through SetCurrentDataSlot, even though the constructor already
	/// points the current slot at slot 0; ResetCurrentSlot does nothing while it is -1.
	/// </summary>
	public int m_currentSlotDataIndex = -1;
	private XDataSlot[] _m_DataSlots = new XDataSlot[4];

	public enum XLayer : int
	{
		PLAYER_RANGE = 9,
		PLAYER_RANGE_ONLY = 10,
		PLAYER_WALL = 11,
		ENEMY_RANGE = 12,
		ENEMY_RANGE_ONLY = 13,
		ENEMY_WALL = 14,
	}

	public XDataSlot currentDataSlot
	{
		get { return _m_currentDataSlot; }
	}

	public int SkillPoint
	{
		// Reads and writes the current slot, so it follows whichever slot was selected last.
		get { return _m_currentDataSlot.m_nonAllotSkillPoint; }
		set { _m_currentDataSlot.m_nonAllotSkillPoint = value; }
	}
	public delegate void CostMoneyHandler(int totalMoney);
	public delegate void EarnMoneyHandler(int money);
	public event EarnMoneyHandler m_earnMoneyEvent;
	public event CostMoneyHandler m_costMoneyEvent;
	public int totalMoney
	{
		get { return m_totalMoney; }
		set
		{
			// Earn listeners get the change before it is stored and cost listeners get the new
			// total after: going from 100 to 150 sends 50 and 150, and then going to 80 sends -70
			// and 80.
			if (m_earnMoneyEvent != null)
			{
				int money = value - m_totalMoney;
				m_earnMoneyEvent(money);
			}
			m_totalMoney = value;
			if (m_costMoneyEvent != null)
			{
				m_costMoneyEvent(m_totalMoney);
			}
		}
	}

	public XCommonData()
	{
		// Create player data
		for (int i = 0; i < _m_DataSlots.Length; ++i)
		{
			CreateDataSlot(i);
		}
		_m_currentDataSlot = _m_DataSlots[0];
	}

	public void Load()
	{
		// Assigned to the field directly, so loading raises neither money event.
		m_totalMoney = PlayerPrefs.GetInt("MONEY", 0);

		for (int i = 0; i < _m_DataSlots.Length; ++i)
		{
			XDataSlot slot = _m_DataSlots[i];
			// With no saved state, slots 0 and 1 open as empty and slots 2 and 3 as locked.
			if (i == 0 || i == 1)
			{
				slot.m_state = (XDataSlot.State)PlayerPrefs.GetInt("STATE" + i, (int)XDataSlot.State.EMPTY);
			}
			else
			{
				slot.m_state = (XDataSlot.State)PlayerPrefs.GetInt("STATE" + i, (int)XDataSlot.State.LOCKED);
			}

			// Only used slots read stats; empty or locked slots keep the values they already hold.
			if (slot.m_state == XDataSlot.State.USED)
			{
				slot.m_level = PlayerPrefs.GetInt("LV" + i, 1);
				slot.m_exp = PlayerPrefs.GetInt("EXP" + i, 0);
				slot.m_nonAllotSkillPoint = PlayerPrefs.GetInt("ASP" + i, 0);
				slot.m_skillPoint.m_CON = PlayerPrefs.GetInt("CON" + i, 1);
				slot.m_skillPoint.m_DEX = PlayerPrefs.GetInt("DEX" + i, 1);
				slot.m_skillPoint.m_INT = PlayerPrefs.GetInt("INT" + i, 1);
				slot.m_skillPoint.m_STR = PlayerPrefs.GetInt("STR" + i, 1);
				slot.m_unit = PlayerPrefs.GetString("UNIT" + i, "WuBaJing");
				slot.m_unitSkin = PlayerPrefs.GetString("USKIN" + i, "WuBaJingSkin1");
				slot.m_weaponFire = PlayerPrefs.GetString("WPF" + i, "Stick_2");
				slot.m_weaponLight = PlayerPrefs.GetString("WPL" + i, "Glove_1");
				slot.m_weaponWater = PlayerPrefs.GetString("WPW" + i, "Spear_2");
			}
		}
	}

	public void Save()
	{
		// Every PlayerPrefs key is cleared first, so only the keys written below remain after
		// saving.
		PlayerPrefs.DeleteAll();

		PlayerPrefs.SetInt("MONEY", m_totalMoney);
		for (int i = 0; i < _m_DataSlots.Length; ++i)
		{
			XDataSlot slot = _m_DataSlots[i];
			PlayerPrefs.SetInt("STATE" + i, (int)slot.m_state);
			PlayerPrefs.SetInt("LV" + i, slot.m_level);
			PlayerPrefs.SetInt("EXP" + i, slot.m_exp);
			PlayerPrefs.SetInt("ASP" + i, slot.m_nonAllotSkillPoint);
			PlayerPrefs.SetInt("CON" + i, slot.m_skillPoint.m_CON);
			PlayerPrefs.SetInt("DEX" + i, slot.m_skillPoint.m_DEX);
			PlayerPrefs.SetInt("INT" + i, slot.m_skillPoint.m_INT);
			PlayerPrefs.SetInt("STR" + i, slot.m_skillPoint.m_STR);
			PlayerPrefs.SetString("UNIT" + i, slot.m_unit);
			PlayerPrefs.SetString("USKIN" + i, slot.m_unitSkin);
			PlayerPrefs.SetString("WPF" + i, slot.m_weaponFire);
			PlayerPrefs.SetString("WPL" + i, slot.m_weaponLight);
			PlayerPrefs.SetString("WPW" + i, slot.m_weaponWater);
		}
	}

	/// <summary>
	/// Out-of-range indexes return false and leave both the index and the current slot unchanged.
	/// </summary>
	public bool SetCurrentDataSlot(int index)
	{
		if (index >= 0 && index < _m_DataSlots.Length)
		{
			m_currentSlotDataIndex = index;
			_m_currentDataSlot = _m_DataSlots[index];
			return true;
		}
		return false;
	}

	public XDataSlot GetDataSlot(int index)
	{
		if (index >= 0 && index < _m_DataSlots.Length)
		{
			return _m_DataSlots[index];
		}
		return null;
	}

	public void ResetCurrentSlot()
	{
		if (m_currentSlotDataIndex != -1)
		{
			// Clearing the entry first lets CreateDataSlot build a fresh slot, since it only fills
			// null entries.
			_m_DataSlots[m_currentSlotDataIndex] = null;
			if (!CreateDataSlot(m_currentSlotDataIndex))
			{
				XDebug.LogError("Reset slot " + m_currentSlotDataIndex + " fail!");
			}
			_m_currentDataSlot = _m_DataSlots[m_currentSlotDataIndex];
		}
	}
	
	/// <summary>
	/// Returns false and keeps the existing slot when the entry is already filled.
	/// </summary>
	private bool CreateDataSlot(int index)
	{
		XDataSlot slot = _m_DataSlots[index];
		if (slot == null)
		{
			_m_DataSlots[index] = new XDataSlot();
			return true;
		}
		return false;
	}
}
