/// <summary>
/// Holds a unit's current HP and MP scales, plain values that start at 0, and an attribute object
/// that it creates once and never replaces.
/// </summary>
public class XUnitAttributeOperator
{
	private float _m_currentHPScale;
	private float _m_currentMPScale;
	private XUnitAttribute _m_unitAttribute = new XUnitAttribute();

	public float currentHPScale
	{
		get { return _m_currentHPScale; }
		set { _m_currentHPScale = value; }
	}

	public float currentMPScale
	{
		get { return _m_currentMPScale; }
		set { _m_currentMPScale = value; }
	}

	public XUnitAttribute unitAttribute
	{
		get { return _m_unitAttribute; }
	}
}
