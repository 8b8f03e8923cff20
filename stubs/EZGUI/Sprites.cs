// Stand-in for the EZ GUI widget kit, written for this project: sprites, texts, progress bars, pointer events.
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, DRAG }

    public INPUT_EVENT evt;
    public Vector3 inputDelta;
    public Vector3 devicePos;
}

public class SpriteRoot : MonoBehaviour
{
    Color _color = Color.white;

    public Color Color
    {
        get { return _color; }
    }

    /// <summary>
    /// Only stores the color in this stub, which draws nothing; in EZ GUI, SetColor also recolors
    /// the sprite's mesh.
    /// </summary>
    public void SetColor(Color c)
    {
        _color = c;
    }
}

public class PackedSprite : SpriteRoot
{
}

public class SpriteText : MonoBehaviour
{
    string _text = "";

    public string Text
    {
        get { return _text; }
        set { _text = value; }
    }
}

public class UIProgressBar : SpriteRoot
{
    float _value;

    public float Value
    {
        get { return _value; }
        set { _value = Mathf.Clamp01(value); }
    }
}

public class UIManager : MonoBehaviour
{
}
