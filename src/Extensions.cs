/*
 * Extension methods for walking a Transform's direct children, either lazily or as a list filled
 * up front.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public static class Extensions
{
    public static IEnumerable<Transform> Children(this Transform t)
    {
        // Iterates Transform's own enumerator, so only direct children are yielded, not
        // grandchildren.
        foreach(Transform child in t)
        {
            yield return child;
        }
    }

    /// <summary>
    /// The list is filled before returning, so later changes to the hierarchy don't change its
    /// contents.
    /// </summary>
    public static List<Transform> ChildrenAsList(this Transform t)
    {
        List<Transform> resultList = new List<Transform>();
        foreach(Transform child in t)
        {
            resultList.Add(child);
        }

        return resultList;
    }
}
