using UnityEngine;

/// <summary>
/// Positions on the screen, where the overlay canvases of the pools place their icons.
/// </summary>
public static class PositionsConverter
{
	public static Vector3 GetMousePosition()
	{
		return Input.mousePosition;
	}

	public static Vector3 ConvertCurrentWorldPositionToScreenPosition(Vector3 worldPosition)
	{
		return Camera.main.WorldToScreenPoint(worldPosition);
	}
}
