// Stand-in for the on-screen joystick asset's base class: the pointer handlers FixedJoystick
// overrides, its background and handle, and the direction the player ball reads.
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float handleLimit = 1f;
    public RectTransform background;
    public RectTransform handle;
    protected Vector2 inputVector = Vector2.zero;

    /// <summary>The input, each axis in -1..1.</summary>
    public Vector2 Direction => inputVector;

    public abstract void OnPointerDown(PointerEventData eventData);
    public abstract void OnDrag(PointerEventData eventData);
    public abstract void OnPointerUp(PointerEventData eventData);

    /// <summary>Keeps the input's length at most 1.</summary>
    protected void ClampJoystick()
    {
        if (inputVector.magnitude > 1f)
            inputVector = inputVector.normalized;
    }
}
