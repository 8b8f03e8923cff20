/// <summary>
/// Three slots numbered 0 to 2, and the zero member BirthSlot is the default value.
/// </summary>
public enum SFXSlot {
	BirthSlot = 0,
	StandSlot,
	DeathSlot,
}
