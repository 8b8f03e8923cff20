/// <summary>
/// Indices of the login panel's sub-panels.
/// </summary>
public enum EPanels_LoginState {
	Start = 0,
	Option,
	Credits,
}
