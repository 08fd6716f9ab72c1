/*
 * Small vector helpers: extension methods that replace z, conversion between an angle in degrees
 * and a unit direction in the XY plane, and float thresholds shared with CibaMath2D.
 */
using UnityEngine;

public static class CibaMath
{
    public const float angleDiffThresHold = 0.001f;
    public const float floatDiffThresHold = 0.00001f;



    public static Vector3 Z(this Vector3 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    public static Vector3 Z(this Vector2 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    public static Vector3 Z0(this Vector3 v)
    {
        return new Vector3(v.x, v.y, 0);
    }

    
    static public Vector3 AngleToDir(float angel)
    {
        return new Vector3(Mathf.Cos(Mathf.Deg2Rad * angel), Mathf.Sin(Mathf.Deg2Rad * angel), 0.0f);
    }

    static public float DirToAngle(Vector3 dir)
    {
        // Atan2 gives degrees in -180..180; (0,1,0) yields 90.
        return Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
    }


    public static Vector2 faraway2D = new Vector2(999999f, 999999f);
}
