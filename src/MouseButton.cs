/*
 * Gives names to the mouse button numbers 0, 1 and 2.
 */
using UnityEngine;

public enum MouseButton
{
LeftButton = 0,
RightButton = 1,
MiddleButton = 2
}
