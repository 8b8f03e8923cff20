/// <summary>
/// Serializable point counts for four attributes, all starting at 0.
/// </summary>
[System.Serializable]
public class XSkillPoint
{
	public int m_CON;
	public int m_DEX;
	public int m_INT;
	public int m_STR;
}
