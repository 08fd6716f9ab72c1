/*
 * Converts between 2D direction vectors and Z-axis angles in degrees, and turns transforms toward
 * a target. One convention applies throughout: 0 degrees points along +y, and positive angles turn
 * counter-clockwise. The comparison and rotation helpers build on DirToAngle and Mathf.DeltaAngle,
 * so their results wrap around 360. Directions are taken in the XY plane.
 */
using UnityEngine;

public class CibaDir2D
{
    static public Vector2 AngleToDir(float angel)
    {
        // AngleToDir(90) gives (-1, 0), pointing left, and DirToAngle((-1, 0)) gives 90 back.
        return (Vector2)new Vector3(-(Mathf.Sin(Mathf.Deg2Rad * angel)), Mathf.Cos(Mathf.Deg2Rad * angel), 0.0f);
    }

    static public float DirToAngle(Vector3 dir)
    {
        return -Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
    }

    static public bool IsSameDir(Vector3 dir1, Vector3 dir2)
    {
        // Clearing z on these copies makes the test look only at the XY plane.
        dir1.z = dir2.z = 0.0f;
        if (Vector3.Angle(dir1, dir2) < CibaMath.angleDiffThresHold)
            return true;
        return false;
    }

    static public bool IsAlmostSameDir(Vector3 dir1, Vector3 dir2)
    {
        dir1.z = dir2.z = 0.0f;
        if (Mathf.Abs(Vector3.Angle(dir1, dir2)) < 5.0f)
            return true;
        return false;
    }

    static public bool IsSameDir(Vector3 dir, float a)
    {
        float a1 = DirToAngle(dir);

        // DeltaAngle wraps, so 350 and 10 differ by 20 degrees, not 340.
        if (Mathf.Abs(Mathf.DeltaAngle(a1, a)) < CibaMath.angleDiffThresHold)
            return true;
        return false;
    }


    [System.Obsolete("Use Angle instead")]
    public static float CalAngle(Vector3 dir, float a)
    {
        float a1 = DirToAngle(dir);
        return Mathf.Abs(Mathf.DeltaAngle(a1, a));
    }

    public static float Angle(Vector3 dir, float a)
    {
        float a1 = DirToAngle(dir);
        return Mathf.Abs(Mathf.DeltaAngle(a1, a));
    }

    [System.Obsolete("Use Vecotr2/3.Angle instead")]
    public static float CalAngle(Vector3 dir1, Vector3 dir2)
    {
        dir1.z = dir2.z = 0.0f;
        return Mathf.Abs(Vector3.Angle(dir1, dir2));
    }

    [System.Obsolete("Use Vecotr2/3.Angle instead")]
    public static float CalAngle2(Vector3 dir1, Vector3 dir2)
    {
        dir1.z = dir2.z = 0.0f;
        float result = Vector3.Angle(dir1, dir2);
        return Mathf.Repeat(result, 360);
    }

    static public Vector2 Rotate(Vector2 v, float d)
    {
        // Counter-clockwise rotation by d degrees: (1, 0) rotated by 90 becomes (0, 1).
        float cosDegree = Mathf.Cos(Mathf.Deg2Rad * d);
        float sinDegree = Mathf.Sin(Mathf.Deg2Rad * d);
        return new Vector2(v.x * cosDegree - v.y * sinDegree,
                            v.x * sinDegree + v.y * cosDegree);
    }

    static public Vector2 Rotate90(Vector2 v, int dir)
    {
        // A positive dir turns (1, 0) into (0, 1), counter-clockwise. Zero or negative turns it
        // into (0, -1), clockwise.
        float ratio = (dir > 0) ? 1f : -1f;

        return new Vector2(-v.y * ratio, v.x * ratio);
    }

    static public bool AtLeftOrRight(Vector3 dir1, Vector3 dir2)
    {
        // This calls the Vector3 overload of Angle. With dir1 up and dir2 at (1, 0), the signed
        // delta from 0 to 270 is -90, so true means dir2 lies clockwise of dir1.
        return Angle(dir1, dir2) < 0;
    }

    static public float Angle(Vector3 dir1, Vector3 dir2)
    {
        float a = Mathf.Repeat(DirToAngle(dir1), 360f);
        float b = Mathf.Repeat(DirToAngle(dir2), 360f);

        return Mathf.DeltaAngle(a, b);
    }

    static public bool RotateToDir(Vector2 dstDir, ref float angle, float rotateSpeed)
    {
        float dstAngel = DirToAngle(dstDir);
        // If already within the threshold, returns true without moving. Otherwise it steps angle
        // by rotateSpeed degrees per second and returns false for this frame.
        if (Mathf.Abs(Mathf.DeltaAngle(angle, dstAngel)) < CibaMath.angleDiffThresHold)
            return true;
        angle = Mathf.MoveTowardsAngle(angle, dstAngel, rotateSpeed * Time.deltaTime);
        return false;
    }

    static public bool RotateToDir(Vector2 dstDir, Transform t, float rotateSpeed)
    {
        float dstAngel = DirToAngle(dstDir);

        // Unlike the ref overload, this one steps first and tests afterwards, so it can return
        // true on the frame it arrives.
        t.eulerAngles = new Vector3(0, 0, Mathf.MoveTowardsAngle(t.eulerAngles.z, dstAngel, rotateSpeed * Time.deltaTime));

        if (Mathf.Abs(Mathf.DeltaAngle(t.eulerAngles.z, dstAngel)) < CibaMath.angleDiffThresHold)
            return true;
        return false;
    }

    static public bool RotateToDir(float dstAngle, Transform t, float rotateSpeed)
    {
        float dstAngel = dstAngle;
        float oldAngel = t.eulerAngles.z;

        float newAngel = Mathf.MoveTowardsAngle(oldAngel, dstAngel, rotateSpeed * Time.deltaTime);
        t.eulerAngles = new Vector3(0, 0, newAngel);

        // This overload tests against CibaMath.floatDiffThresHold instead of the angle threshold.
        if (Mathf.Abs(Mathf.DeltaAngle(newAngel, dstAngel)) < CibaMath.floatDiffThresHold)
            return true;
        return false;
    }

    static public bool RotateToDir2(Vector2 dstDir, Transform t, float rotateSpeed, out bool leftOrRight)
    {
        float dstAngel = DirToAngle(dstDir);
        float oldAngle = Mathf.Repeat(t.eulerAngles.z, 360f);
        float newAngel = Mathf.MoveTowardsAngle(oldAngle, dstAngel, rotateSpeed * Time.deltaTime);

        // True when the target lies counter-clockwise of the angle held before this frame's step.
        leftOrRight = Mathf.DeltaAngle(oldAngle, dstAngel) > 0;

        t.eulerAngles = new Vector3(0, 0, newAngel);

        if (Mathf.Abs(Mathf.DeltaAngle(newAngel, dstAngel)) < CibaMath.angleDiffThresHold)
            return true;
        return false;
    }

    static public Vector3 DirToEulerAnglesVector(Vector2 dstDir)
    {
        return new Vector3(0, 0, -Mathf.Atan2(dstDir.x, dstDir.y) * Mathf.Rad2Deg);
    }

    static public float DistanceSqr(Vector2 p1, Vector2 p2)
    {
        return (p1.x - p2.x) * (p1.x - p2.x) + (p1.y - p2.y) * (p1.y - p2.y);
    }

    static public bool DistanceLessThan(Vector2 p1, Vector2 p2, float v)
    {
        float dtr = DistanceSqr(p1, p2);
        // Squared lengths avoid a square root. The test is strict: (0, 0) and (3, 4) with v = 5
        // give 25 < 25, which is false.
        float dt = v * v;
        return dtr < dt;
    }
}
