/// <summary>
/// Callback type returning nothing and receiving one float, passed as the parameter named sec.
/// </summary>
public delegate void OnShakeCameraHandler(float sec);
