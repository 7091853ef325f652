using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Acts as a fixed, a floating or a dynamic joystick, as its joystickType says.
/// </summary>
public class VariableJoystick : Joystick
{
    public float moveThreshold = 1;
    public JoystickType joystickType = JoystickType.Fixed;

    protected override void Start()
    {
        base.Start();
        // A floating or dynamic joystick stays hidden until it is touched.
        if (joystickType != JoystickType.Fixed)
            background.gameObject.SetActive(false);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (joystickType != JoystickType.Fixed)
        {
            // The background jumps to the touch before the base handles the press, so the press is
            // measured from there.
            background.anchoredPosition = ScreenPointToAnchoredPosition(eventData.position);
            background.gameObject.SetActive(true);
        }
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (joystickType != JoystickType.Fixed)
            background.gameObject.SetActive(false);
        base.OnPointerUp(eventData);
    }

    protected override void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        // Only the dynamic type drags its background along past moveThreshold.
        if (joystickType == JoystickType.Dynamic && magnitude > moveThreshold)
        {
            // Past the threshold, the background follows the drag: at magnitude 1.5 with a
            // threshold of 1, it moves half a radius in the drag direction.
            Vector2 difference = normalised * (magnitude - moveThreshold) * radius;
            background.anchoredPosition += difference;
        }
        base.HandleInput(magnitude, normalised, radius, cam);
    }
}
