/*
 * Flattens every descendant of a GameObject, but not the object itself, into one list. GetAll
 * creates the list and GetChildren adds each child and then recurses into it.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GetAllChildren
{
    public static List<GameObject> GetAll(this GameObject obj)
    {
        List<GameObject> allChildren = new List<GameObject>();
        GetChildren(obj, ref allChildren);
        return allChildren;
    }

    public static void GetChildren(GameObject obj, ref List<GameObject> allChildren)
    {
        var children = obj.transform;
        if (children.childCount == 0)
        {
            return;
        }

        foreach(Transform ob in children)
        {
            // A child is added before its own children, so parent A holding B (which holds C) and
            // then D gives [B, C, D].
            allChildren.Add(ob.gameObject);
            //ここで再帰処理
            GetChildren(ob.gameObject, ref allChildren);
        }

    }
}
