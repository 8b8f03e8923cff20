/// <summary>
/// Four states; NonState comes first, so matching SFXSlot members sit one higher here.
/// </summary>
public enum SFXState {
	NonState = 0,
	BirthState,
	StandState,
	DeathState
}
