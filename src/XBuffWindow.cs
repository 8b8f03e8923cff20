/*
 * An empty marker component, placed on the battle HUD's BuffWindow object.
 */
using UnityEngine;

public class XBuffWindow : MonoBehaviour
{
}
