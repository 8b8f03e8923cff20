/// <summary>
/// Seven attachment points; Back is zero, so it is the default value.
/// </summary>
public enum XAttachedRefPoint {
	Back = 0,
	Tail,
	Eye,
	LHand,
	RHand,
	Head,
	Body
}
