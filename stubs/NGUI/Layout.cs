// Stand-in for NGUI's layout: UIGrid and UITable place their children at once on Reposition; UIScrollView and UICenterOnChild do not scroll here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>What grids and tables share: they lay out on Start, and on the next Update after repositionNow.</summary>
public abstract class UIWidgetContainer : MonoBehaviour
{
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public abstract void Reposition();
}

public class UIGrid : UIWidgetContainer
{
    public float cellWidth = 200f;

    /// <summary>Puts the active children in one row, cellWidth apart, ordered by name.</summary>
    public override void Reposition()
    {
        int i = 0;
        foreach (Transform t in Children(transform))
            t.localPosition = new Vector3(cellWidth * i++, 0f, t.localPosition.z);
    }

    /// <summary>The active children ordered by name (the game names children to set their order);
    /// equal names keep their order.</summary>
    internal static List<Transform> Children(Transform parent)
    {
        return parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.name, StringComparer.Ordinal).ToList();
    }
}

public class UITable : UIWidgetContainer
{
    /// <summary>Puts the active children in one row, each as wide as its widget, ordered by name.</summary>
    public override void Reposition()
    {
        float x = 0f;
        foreach (Transform t in UIGrid.Children(transform))
        {
            t.localPosition = new Vector3(x, 0f, t.localPosition.z);
            UIWidget w = t.GetComponentInChildren<UIWidget>();
            if (w != null) x += w.width;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}

public class UICenterOnChild : MonoBehaviour
{
    public void CenterOn(Transform target) { }
}
