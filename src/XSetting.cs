/// <summary>
/// Serializable game settings; showing HP progress is on by default.
/// </summary>
[System.Serializable]
public class XSetting
{
	public bool m_showHPProgress = true;
}
