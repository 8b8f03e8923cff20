/// <summary>
/// Two bundle kinds, and the zero member AUDIO_BUNDLE is what an unset field holds.
/// </summary>
public enum BundleType {
	AUDIO_BUNDLE = 0,
	NON_BUNDLE,
}
