using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ProjectX/SystemModule/XSFXManager")]
public class XSFXManager : MonoBehaviour
{
	private List<XSFX> _m_sfxList = new List<XSFX>();

	public XSFX Create(string name, Vector3 position, float speed)
	{
		XSFX sfx = Instantiate(Resources.Load(XResourcePaths.m_sfx + name)) as XSFX;
		sfx.transform.position = position;
		sfx.Play(speed);
		_m_sfxList.Add(sfx);
		return sfx;
	}

	/// <summary>
	/// Only an effect still in the list is destroyed, so a second call does nothing.
	/// </summary>
	public void Delete(XSFX sfx)
	{
		if (_m_sfxList.Remove(sfx))
		{
			Destroy(sfx.gameObject);
		}
	}

	public void Delete(ref XSFX sfx)
	{
		Delete(sfx);
		sfx = null;
	}
}
