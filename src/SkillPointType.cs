/// <summary>
/// Four skill point categories numbered 0 to 3, and CON at zero is the default.
/// </summary>
public enum SkillPointType {
	CON = 0,
	DEX,
	INT,
	STR
}
