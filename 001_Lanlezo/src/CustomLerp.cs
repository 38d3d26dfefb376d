/*
 * Evaluates Bezier curves by repeated linear interpolation: each order lerps neighbouring control
 * points with the same t and passes the shorter list to the order below, down to QuadraticLerp.
 */
using UnityEngine;

public static class CustomLerp
{
    public static Vector3 QuadraticLerp(Vector3 a, Vector3 b, Vector3 c, float t)
    {
        // For t = 0.5, a = (0,0,0), b = (1,2,0) and c = (2,0,0): d = (0.5,1,0), e = (1.5,1,0), and
        // the result is (1,1,0).
        Vector3 d = Vector3.Lerp(a, b, t);
        Vector3 e = Vector3.Lerp(b, c, t);
        return Vector3.Lerp(d, e, t);
    }

    public static Vector3 CubicLerp(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t)
    {
        Vector3 e = Vector3.Lerp(a, b, t);
        Vector3 f = Vector3.Lerp(b, c, t);
        Vector3 g = Vector3.Lerp(c, d, t);

        return QuadraticLerp(e, f, g, t);
    }

    public static Vector3 QuarticLerp(Vector3 a, Vector3 b, Vector3 c, Vector3 d, Vector3 e, float t)
    {
        var f = Vector3.Lerp(a, b, t);
        var g = Vector3.Lerp(b, c, t);
        var h = Vector3.Lerp(c, d, t);
        var i = Vector3.Lerp(d, e, t);

        return CubicLerp(f, g, h, i, t);
    }

    public static Vector3 QuinticLerp(Vector3 a, Vector3 b, Vector3 c, Vector3 d, Vector3 e, Vector3 f, float t)
    {
        var g = Vector3.Lerp(a, b, t);
        var h = Vector3.Lerp(b, c, t);
        var i = Vector3.Lerp(c, d, t);
        var j = Vector3.Lerp(d, e, t);
        var k = Vector3.Lerp(e, f, t);

        return QuarticLerp(g, h, i, j, k, t);
    }

    public static Vector3 GetMidPoint(Vector3 a, Vector3 b, float yOffset)
    {
        // X and z come out halfway between the points, and y is replaced by yOffset above the
        // higher endpoint. For example, a = (0,1,0), b = (4,3,0) and yOffset 2 give (2,5,0).
        Vector3 c = Vector3.Lerp(a, b, 0.5f);

        c.y = Mathf.Max(a.y, b.y) + yOffset;

        return c;
    }
}
