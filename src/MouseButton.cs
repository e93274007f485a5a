using UnityEngine;

public enum MouseButton
{
/// <summary>
/// Values match Unity's Input.GetMouseButton indices.
/// </summary>
LeftButton = 0,
RightButton = 1,
MiddleButton = 2
}
