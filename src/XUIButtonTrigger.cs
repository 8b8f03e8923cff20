/*
 * Passes a press of the parent UIButton on as a SendMessage of m_MethodName, with m_arg, to
 * m_Target. Start sets the button to call Trigger by name on this component.
 */
using UnityEngine;

public class XUIButtonTrigger : MonoBehaviour {

    public GameObject m_Target; 
    public string m_MethodName;
    public object m_arg;

	// Use this for initialization
	void Start () 
    {
        // The parent object must have a UIButton.
        UIButton but = transform.parent.gameObject.GetComponent<UIButton>();

        but.scriptWithMethodToInvoke = this;
        but.methodToInvoke = "Trigger";


	}

    void Update()
    {
       
    }

    public void Trigger()
    {
        m_Target.SendMessage(m_MethodName,m_arg);
    }
}
