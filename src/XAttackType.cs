/// <summary>
/// Attack kinds where HEAVY_ATTACK is zero, so it is the default value.
/// </summary>
public enum XAttackType {
	HEAVY_ATTACK = 0,
	LIGHT_ATTACK,
	HOLD,
	SKILL_1,
	SKILL_2,
	SKILL_3
}
