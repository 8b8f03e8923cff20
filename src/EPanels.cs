/// <summary>
/// Panel identifiers, and the zero-valued NONEPanel is what an unset field holds.
/// </summary>
public enum EPanels {
	NONEPanel = 0,
	LogoPanel,
	LoadingPanel,
	LoginPanel,
	LobbyPanel,
	BattlePanel,
}
