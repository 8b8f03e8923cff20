/// <summary>
/// Animation states numbered from zero, where NON is zero, so an unset field holds NON.
/// </summary>
public enum AnimState {
    NON = 0,
    NORMAL,
	ATTACK,
	DEATH,
	HIT,
}
