using UnityEngine;

//display a gameobject on background layer

public class XDisplayObject : MonoBehaviour 
{
    public bool XYOnly;

    private Vector3 _m_originPos;

	// Use this for initialization
	void Start () 
    {
        // The starting position is kept so Dismiss can return the object there.
        _m_originPos = gameObject.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    public void Display(Vector3 pos)
    {
        // When only X and Y should move, the original depth is kept so the layer order stays the
        // same.
        if (XYOnly)
        {
            pos.z = _m_originPos.z;
        }

        gameObject.transform.localPosition = pos;
    }

    public void Dismiss()
    {
        gameObject.transform.localPosition = _m_originPos;
    }
}
