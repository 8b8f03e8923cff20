/// <summary>
/// Elemental kinds, where NON is zero, so an unset field reads as NON.
/// </summary>
public enum Element {
    NON = 0,
	FIRE,
	WATER,
	LIGHT,
	WIND,
}
