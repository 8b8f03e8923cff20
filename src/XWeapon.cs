/*
 * A weapon: an attached item with no behaviour beyond Detach.
 */
using UnityEngine;

public class XWeapon : XAttachedItem
{
}
