/*
 * A component whose Detach takes its object out of any parent, to the scene root.
 */
using UnityEngine;

public class XAttachedItem : MonoBehaviour
{
	public virtual void Detach()
	{
		transform.parent = null;
	}
}
