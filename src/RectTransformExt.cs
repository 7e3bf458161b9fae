using UnityEngine;

public static class RectTransformExt {
	
	/// <summary>
	/// The origin is the bottom-left world corner, but the size is the local rect size times the
	/// given scale, not the world extent.
	/// </summary>
	public static Rect GetWorldRect(this RectTransform rt, Vector2 scale)
	{
		Vector3[] corners = new Vector3[4];
		rt.GetWorldCorners(corners);

		Vector3 bottomLeft = corners[0];//corners[0] is the bottom, left corner of the rect trans
		
		Vector2 size = new Vector2(scale.x * rt.rect.size.x, scale.y * rt.rect.size.y);
		return new Rect(bottomLeft, size);
	}


	public static Rect GetScreenRect(this RectTransform rt, Camera camera, float scaleFactor)
	{
		Vector3[] corners = new Vector3[4];
		rt.GetWorldCorners(corners);

		//find the min and max world positions
		float minX = Mathf.Min(corners[0].x, corners[1].x, corners[2].x, corners[3].x);
		float minY = Mathf.Min(corners[0].y, corners[1].y, corners[2].y, corners[3].y);
		
		float maxX = Mathf.Max(corners[0].x, corners[1].x, corners[2].x, corners[3].x);
		float maxY = Mathf.Max(corners[0].y, corners[1].y, corners[2].y, corners[3].y);

		// Screen points are divided by scaleFactor to move into canvas units.
		Vector3 screenMin = camera.WorldToScreenPoint(new Vector3(minX, minY)) / scaleFactor;
		Vector3 screenMax = camera.WorldToScreenPoint(new Vector3(maxX, maxY)) / scaleFactor;

		// The difference is already scaled; with factor 2, a 200 pixel width gives 100.
		Vector2 screenSize = new Vector2(screenMax.x - screenMin.x, screenMax.y - screenMin.y);
		return new Rect(screenMin, screenSize);
	}

}
