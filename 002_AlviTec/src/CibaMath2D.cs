/*
 * Plane geometry on Vector2: tangent rays from a point to a circle, intersection of two segments,
 * point-to-line distance and a line-circle test. Some methods treat a Vector2 as a Vector3 with z
 * 0 so they can use the cross product.
 */
using UnityEngine;

public static class CibaMath2D
{

    /// <summary>
    /// Returns no ray when p is inside the circle, one when the distance equals radius exactly, and
    /// two otherwise.
    /// </summary>
    public static Ray2D[] TangentLineToCircleThroughPoint(Vector2 p, float radius, Vector2 center)
    {
        float len = Vector2.Distance(p, center);
        if (len < radius)
            return new Ray2D[0];
        if (len == radius)
        {
            Vector2 temp = p - center;
            Ray2D[] rr = { new Ray2D(p, new Vector2(-temp.y, temp.x)) };
            return rr;
        }


        Vector2 p1, p2;
        // Tangent points are solved relative to center; p-center=(2,0) with radius 1 gives (0.5,
        // ±0.866).
        Vector2 tanP = p - center;
        float px2 = tanP.x * tanP.x;
        float px4 = px2 * px2;
        float py2 = tanP.y * tanP.y;

        float r2 = radius * radius;
        float r4 = r2 * r2;

        float ry2 = r2 * py2;


        float k = px2 + py2;

        float sqart = Mathf.Sqrt(-r4 * px2 + r2 * px4 + r2 * px2 * py2);


        p1.x = (r2 - (ry2 + tanP.y * sqart) / k) / tanP.x;
        p1.y = (r2 * tanP.y + sqart) / k;

        p2.x = (r2 - (ry2 - tanP.y * sqart) / k) / tanP.x;
        p2.y = (r2 * tanP.y - sqart) / k;

        // Directly above or below center the division by tanP.x has a zero divisor, so x is
        // recomputed; (0,2) with radius 1 gives ∓0.866.
        if (tanP.x == 0)
        {
            p1.x = -tanP.y * radius * Mathf.Sqrt(k - r2) / k;
            p2.x = -p1.x;
        }

        // Each direction is perpendicular to its center-to-tangent-point vector, so the rays lie
        // along the tangent lines.
        Ray2D[] tangentLines = { new Ray2D(p, new Vector2(p1.y, -p1.x)), new Ray2D(p, new Vector2(-p2.y, p2.x)) };
        return tangentLines;

    }

    /// <summary>
    /// Returns 0 for a degenerate segment or parallel lines, leaving intersection zero. Returns 1
    /// when the crossing lies between both segments' endpoints, and -1 when it lies beyond them.
    /// </summary>
    public static int LineIntersection(Vector2 l1, Vector2 l2, Vector2 m1, Vector2 m2, out Vector2 intersection)
    {
        intersection = Vector2.zero;

        if (Mathf.Abs(l2.y - l1.y) + Mathf.Abs(l2.x - l1.x) + Mathf.Abs(m2.y - m1.y) + Mathf.Abs(m2.x - m1.x) < CibaMath.floatDiffThresHold)
        {
            //all four ponits are identical
            return 0;
        }

        if (Mathf.Abs(l2.y - l1.y) + Mathf.Abs(l2.x - l1.x) < CibaMath.floatDiffThresHold)
        {
            //self line is identical
            return 0;
        }

        if (Mathf.Abs(m2.y - m1.y) + Mathf.Abs(m2.x - m1.x) == 0)
        {
            //the other line is identical
            return 0;
        }


        if ((l2.y - l1.y) * (m1.x - m2.x) - (l2.x - l1.x) * (m1.y - m2.y) == 0)
        {
            //parallel
            return 0;
        }

        // (0,0)-(2,2) against (0,2)-(2,0) gives x = -8/-8 = 1 and y = 8/8 = 1, so (1,1) and result
        // 1.
        intersection.x = ((l2.x - l1.x) * (m1.x - m2.x) * (m1.y - l1.y)
               - (m1.x) * (l2.x - l1.x) * (m1.y - m2.y)
               + (l1.x) * (l2.y - l1.y) * (m1.x - m2.x))
               / ((l2.y - l1.y) * (m1.x - m2.x) - (l2.x - l1.x) * (m1.y - m2.y));

        intersection.y = ((l2.y - l1.y) * (m1.y - m2.y) * (m1.x - l1.x)
            - (m1.y) * (l2.y - l1.y) * (m1.x - m2.x)
            + (l1.y) * (l2.x - l1.x) * (m1.y - m2.y))
            / ((l2.x - l1.x) * (m1.y - m2.y) - (l2.y - l1.y) * (m1.x - m2.x));

        if ((intersection.x - l1.x) * (intersection.x - l2.x) <= 0
            && (intersection.x - m1.x) * (intersection.x - m2.x) <= 0
            && (intersection.y - l1.y) * (intersection.y - l2.y) <= 0
            && (intersection.y - m1.y) * (intersection.y - m2.y) <= 0
            )
        {
            return 1;
        }

        return -1;
    }

    /// <summary>
    /// Uses the line Ax+By+C=0 through l1 and l2, so the distance is to the infinite line, not the
    /// segment.
    /// </summary>
    public static float DistancePointToLine(Vector2 l1, Vector2 l2, Vector2 point)
    {
        float A = l2.y - l1.y;
        float B = l1.x - l2.x;
        float C = l2.x * l1.y - l1.x * l2.y;

        float distance = Mathf.Sqrt(A * A + B * B);
        return Mathf.Abs((A * point.x + B * point.y + C) / distance);
    }

    public static float DistancePointToLine2(Vector2 l1, Vector2 l2, Vector2 point)
    {
        // The cross product's length divided by the base length is the parallelogram's height,
        // which is the distance.
        Vector3 l1l2Dir = l2 - l1;
        Vector3 l2pDir = l2 - point;
        return (Vector3.Cross(l1l2Dir, l2pDir).magnitude / l1l2Dir.magnitude);
        
    }


    public static bool RayIntersectionCircle(Vector2 point, Vector2 dir, Vector2 orign, float radius)
    {
        Vector3 newPoint = point + dir * 1f;
        Vector3 l1 = newPoint - (Vector3)point;
        Vector3 l2 = newPoint - (Vector3)orign;

        // Compares the squared distance from orign to the line through point along dir with radius
        // squared; point (0,0), dir (1,0), orign (0,2) and radius 2 give 4 <= 4, which is true.
        return (Vector3.Cross(l1, l2).sqrMagnitude / l1.sqrMagnitude) <= (radius * radius);
    }



}
