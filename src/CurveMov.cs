using UnityEngine;

/// <summary>
/// While on, moves from where it stands to target (world position) along a curve bent sideways by
/// middleOffset, at speed world units a second.
/// </summary>
public class CurveMov : MonoBehaviour
{
    public bool on;
    public Vector3 target;
    public float speed;
    public float middleOffset;

    Vector3 start;
    Vector3 middle;
    float length;
    /// <summary>
    /// Progress along the curve, 0 to 1; below 0 until the curve is laid out.
    /// </summary>
    float t = -1;

    void Update()
    {
        if (!on || t >= 1)
        {
            return;
        }
        if (t < 0)
        {
            // A quadratic curve whose middle point is pushed off the straight way, at right angles.
            start = transform.position;
            Vector3 way = target - start;
            middle = (start + target) * 0.5f + new Vector3(-way.y, way.x, 0).normalized * middleOffset;
            length = Vector3.Distance(start, middle) + Vector3.Distance(middle, target);
            t = 0;
        }
        t = length > 0 ? Mathf.Min(1, t + speed * Time.deltaTime / length) : 1;
        float u = 1 - t;
        transform.position = start * (u * u) + middle * (2 * u * t) + target * (t * t);
    }
}
