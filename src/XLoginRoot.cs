using UnityEngine;

/// <summary>
/// Root of the Login scene.
/// </summary>
public class XLoginRoot : MonoBehaviour
{
	private static XLoginRoot _m_instance;

	public static XLoginRoot instance
	{
		get { return _m_instance; }
	}

	protected void Awake()
	{
		_m_instance = this;
	}
}
