/*
 * Searches a transform's descendants by exact name, depth first, and recursion walks every level.
 * The parent itself is never tested.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public static class CibaTransformFind
{
    /// <summary>
    /// Returns the first match in pre-order, since each child's whole subtree is searched before
    /// its next sibling. It returns null if there is no match.
    /// </summary>
    public static Transform FindChild(Transform parent, string childName)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == childName)
            {
                return parent.GetChild(i);
            }
            else
            {
                Transform transform = FindChild(parent.GetChild(i), childName);
                if (transform != null)
                {
                    return transform;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Appends every match, including matches nested under another match, without clearing the list
    /// first.
    /// </summary>
    public static void FindChildren(Transform parent, string childName, List<Transform> children)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == childName)
            {
                children.Add(parent.GetChild(i));
            }
            FindChildren(parent.GetChild(i), childName, children);
        }
    }

    public static void FindChildrenExec(Transform parent, string childName, Action<Transform> callback)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == childName)
            {
                // The callback for a match runs before that match's own children are searched.
                callback(parent.GetChild(i));
            }
            FindChildrenExec(parent.GetChild(i), childName, callback);
        }
    }
}
