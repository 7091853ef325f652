/*
 * Uses the base Joystick behaviour unchanged and overrides nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : Joystick
{
}
