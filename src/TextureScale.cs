/*
 * Resizes a texture in place with bilinear filtering: each new pixel blends the four source pixels
 * around its scaled position.
 */
using UnityEngine;

public static class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		Color[] colors = tex.GetPixels();
		Color[] newColors = new Color[newWidth * newHeight];
		int width = tex.width;
		// Scaling by width - 1 keeps xFloor + 1 inside the row; going from width 4 to 2 gives 1.5,
		// so x = 1 blends pixels 1 and 2 equally.
		float ratioX = (width - 1f) / newWidth;
		float ratioY = (tex.height - 1f) / newHeight;

		for (int y = 0; y < newHeight; y++)
		{
			int yFloor = Mathf.FloorToInt(y * ratioY);
			float yLerp = y * ratioY - yFloor;
			int row1 = yFloor * width;
			int row2 = (yFloor + 1) * width;

			for (int x = 0; x < newWidth; x++)
			{
				int xFloor = Mathf.FloorToInt(x * ratioX);
				float xLerp = x * ratioX - xFloor;
				Color top = Color.Lerp(colors[row1 + xFloor], colors[row1 + xFloor + 1], xLerp);
				Color bottom = Color.Lerp(colors[row2 + xFloor], colors[row2 + xFloor + 1], xLerp);
				newColors[y * newWidth + x] = Color.Lerp(top, bottom, yLerp);
			}
		}

		tex.Resize(newWidth, newHeight);
		tex.SetPixels(newColors);
		tex.Apply();
	}
}
