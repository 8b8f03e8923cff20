/*
 * Spawns an NPC unit from prefab references, equips it with a skin and weapon, and sets its HP and
 * MP scales to 1.0.
 */
using UnityEngine;

public class XNPCInfo : MonoBehaviour
{
	public XUnit m_unit;
	public XSkin m_skin;
	public XWeapon m_weapon;
	public XBaseTreasure m_treasure;
	public string m_tag = "NPC Name";

	public XUnit InstantiateUnit()
	{
		XUnit unit = Instantiate(m_unit) as XUnit;
		if (unit != null)
		{
			// Equip Skin
			XSkin skin = m_skin != null ? Instantiate(m_skin) as XSkin : null;
			if (skin != null)
			{
				// The weapon is only tried after a skin is equipped, so a missing skin also leaves
				// the unit without a weapon.
				unit.EquipSkin(skin);

				// Equip weapon
				if (m_weapon != null)
				{
					XWeapon weapon = Instantiate(m_weapon) as XWeapon;
					if (weapon != null)
					{
						unit.EquipWeapon(weapon);
					}
				}
				else
				{
					XDebug.LogWarning("XNPC::InstanceUnit: This unit doesn't have any weapon!!");
				}
			}
			else
			{
				XDebug.LogWarning("XNPC::InstanceUnit: This unit doesn't have any skin!!");
			}
		}

		if (unit != null)
		{
			// Both scales are set for every unit that was created, whether or not a skin or weapon
			// was equipped.
			unit.unitAttributeOp.currentHPScale = 1.0f;
			unit.unitAttributeOp.currentMPScale = 1.0f;
		}

		return unit;
	}
}
