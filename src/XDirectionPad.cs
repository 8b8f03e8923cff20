/*
 * Virtual thumb-stick. Start registers a delegate on the UIButton that moves the thumb sprite
 * toward the pointer, clamped to m_limitedSpriteMove world units from the button centre. It writes
 * the direction, scaled by how far the thumb is from the centre, into ptr.inputDelta and then
 * forwards the pointer to _m_inputDelegate. Without m_dirSprite, the object deactivates itself in
 * Start.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
[AddComponentMenu("ProjectX/UI/XDirectionPad")]
public class XDirectionPad : XBaseButton
{
    public PackedSprite m_dirSprite;

    public float m_limitedSpriteMove = 70;
    
    /// <summary>
    /// Last event kind seen. It is replayed on NO_CHANGE frames, so a finger that is held still
    /// keeps the stick reporting.
    /// </summary>
    private POINTER_INFO.INPUT_EVENT _m_event = POINTER_INFO.INPUT_EVENT.PRESS;

    private bool _m_repeat;

    private Transform _m_dirSpriteTrans;

    private Transform _m_dirButtonTrans;

    private UIButton _m_dirButton;

    protected void Start()
    {
        m_gamePadType = XGamePadButtonType.DIRECTION_PAD;

        if (m_dirSprite == null)
        {
            XDebug.LogError("XDirectionPad::Start: direction sprite is NULL!!");
            gameObject.SetActiveRecursively(false);

            return;
        }

        _m_dirSpriteTrans = m_dirSprite.transform;

        _m_dirButton = GetComponent<UIButton>();
        _m_dirButtonTrans = _m_dirButton.transform;
        _m_dirButton.AddInputDelegate(InputControlButtonDelegate);
    }

    protected override void InputControlButtonDelegate(ref POINTER_INFO ptr)
    {
        if (_m_inputDelegate != null)
        {
            ptr.inputDelta = Vector3.zero;

            // NO_CHANGE takes the last event's place, so a held, motionless press still follows
            // the press path and keeps emitting a delta.
            if (ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE)
            {
                ptr.evt = _m_event;
            }

            if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
            {
                _m_event = ptr.evt;
                _m_repeat = true;
            }
            else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE 
                     || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP
                     || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE)
            {
                _m_event = ptr.evt;
                _m_repeat = false;

                // On release, tap or move, the thumb snaps back to the centre and the delta stays
                // zero.
                _m_dirSpriteTrans.localPosition = new Vector3(0, 0, -4);
                ptr.inputDelta = Vector3.zero;
            }

            if (_m_repeat)
            {
                Vector3 pos = _m_dirButton.renderCamera.ScreenToWorldPoint(ptr.devicePos);
                Vector2 pointer = new Vector2(pos.x, pos.y);
                Vector2 center = new Vector2(_m_dirButtonTrans.position.x,
                                             _m_dirButtonTrans.position.y);
                Vector2 offset = pointer - center;

                // Example: with a limit of 70 and the pointer 100 units to the right, the offset
                // becomes (70,0) and the thumb sits on the rim.
                offset = Vector2.ClampMagnitude(offset, m_limitedSpriteMove);

                Vector2 newPos = center + offset;

                _m_dirSpriteTrans.position = new Vector3(newPos.x, newPos.y, -9);

                Vector3 thumbPos = new Vector3(_m_dirSpriteTrans.position.x, _m_dirSpriteTrans.position.y, 0);
                Vector3 centerPos = new Vector3(_m_dirButtonTrans.position.x, _m_dirButtonTrans.position.y, 0);

                Vector3 deltaDir = thumbPos - centerPos;

                // Scales the delta from 0 to 1. Example: a thumb 35 units right with a limit of 70
                // gives (0.5,0,0). Vector3.Normalize returns zero for a zero-length vector, so a
                // centred thumb gives no delta.
                float magnitude = deltaDir.magnitude / m_limitedSpriteMove;

                ptr.inputDelta = Vector3.Normalize(deltaDir) * magnitude;
            }

            // The pointer is forwarded even when not repeating, so the listener also receives the
            // release with a zero delta.
            _m_inputDelegate(this, ref ptr);
        }
    }
}
