// Stand-in for the on-screen joystick asset of the gameplay HUD; the menu scripts only show and
// hide its object.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour { }
