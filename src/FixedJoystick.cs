/*
 * Joystick whose centre stays at the background's screen position. Dragging turns the pointer's
 * offset into an input vector no longer than 1 and moves the handle to match, and releasing the
 * pointer recentres both.
 */
using UnityEngine.EventSystems;
using UnityEngine;
public class FixedJoystick : Joystick
{
	Vector2 joystickPosition = Vector2.zero;
	Camera cam = new Camera();
	void Start()
	{
		joystickPosition = RectTransformUtility.WorldToScreenPoint(cam, background.position);
	}
	public override void OnDrag(PointerEventData eventData)
	{
		Vector2 direction = eventData.position - joystickPosition;
		// With a background 200 wide, an offset of (50, 0) gives (0.5, 0), while any offset longer
		// than 100 is normalized to length 1.
		inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
		ClampJoystick();
		handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
		
	}
	public override void OnPointerDown(PointerEventData eventData)
	{
		OnDrag(eventData);
	}
	public override void OnPointerUp(PointerEventData eventData)
	{
		inputVector = Vector2.zero;
		handle.anchoredPosition = Vector2.zero;
		
	}
}
