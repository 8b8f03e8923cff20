/// <summary>
/// Callback type taking no arguments and returning nothing, so subscribers receive no details.
/// </summary>
public delegate void OnHitHandler();
