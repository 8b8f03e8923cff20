/// <summary>
/// A unit's attributes; each instance owns its own skill-point set.
/// </summary>
public class XUnitAttribute
{
	public XSkillPoint m_skillPoint = new XSkillPoint();
}
