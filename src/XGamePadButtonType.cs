/// <summary>
/// Pad button kinds where NON comes last, so the default value is DIRECTION_PAD.
/// </summary>
public enum XGamePadButtonType {
	DIRECTION_PAD = 0,
	ATTACK,
	SKILL_1,
	SKILL_2,
	ITEM_1,
	ITEM_2,
    MENU,
    NON
}
