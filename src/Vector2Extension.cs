/*
 * Rotates v about the z axis; (1,0) by 90 gives (0,1).
 */
using UnityEngine;

public static class Vector2Extension
{
	public static Vector2 Rotate(this Vector2 v, float degrees) 
    {
        return Quaternion.Euler(0, 0, degrees) * v;
	}
}
