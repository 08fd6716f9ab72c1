/*
 * Keeps one GameObject at (20000, 20000, 0) that survives scene loads; Init creates it only once,
 * and Clear destroys it at once.
 */
using UnityEngine;

public class ModelExhibitNode
{
    public static GameObject nodeInvisible;

    public static void Init()
    {
        if (nodeInvisible != null)
        {
            return;
        }

        nodeInvisible = new GameObject("ModelExhibitInvisible");
        nodeInvisible.transform.position = new Vector3(20000, 20000, 0);
        GameObject.DontDestroyOnLoad(nodeInvisible);
    }

    public static void Clear()
    {
        GameObject.DestroyImmediate(nodeInvisible);
    }
}
