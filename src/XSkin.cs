/*
 * An empty marker component that identifies a unit's skin object.
 */
using UnityEngine;

public class XSkin : MonoBehaviour
{
}
