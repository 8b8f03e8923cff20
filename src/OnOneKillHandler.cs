/// <summary>
/// Callback type with no arguments and no return value, so invocation itself is the signal.
/// </summary>
public delegate void OnOneKillHandler();
