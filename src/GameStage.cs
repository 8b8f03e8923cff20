/// <summary>
/// Game stages where LOGIN_STAGE is zero, so an unset field holds LOGIN_STAGE, not DEFAULT_STAGE.
/// </summary>
public enum GameStage {
	LOGIN_STAGE = 0,
	LOBBY_STAGE,
	BATTLE_STAGE,
	DEFAULT_STAGE,
}
