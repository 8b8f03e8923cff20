/*
 * When the component is disabled, it deactivates its own GameObject together with all of its
 * children.
 */
using UnityEngine;

public class XDataSlotPanelOperator : MonoBehaviour 
{
    protected void OnDisable()
    {
        gameObject.SetActiveRecursively(false);
    }
}
