// Stand-in for NGUI (the widget kit): the containers. UIGrid lays its children out, UITextList keeps
// the lines it shows, UIScrollView only has to exist.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>Places the active children one cell apart, in child order: a row going right or a
    /// column going down. Each child keeps its z.</summary>
    public void Reposition()
    {
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(index * cellWidth, 0f, z)
                : new Vector3(0f, -index * cellHeight, z);
            index++;
        }
    }

    /// <summary>Puts the transform under the grid and repositions.</summary>
    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.parent = transform;
        Reposition();
    }

    /// <summary>Takes the transform out of the grid, if it is a child, and repositions.</summary>
    public void RemoveChild(Transform trans)
    {
        if (trans == null || trans.parent != transform) return;
        trans.parent = null;
        Reposition();
    }
}

public class UITextList : MonoBehaviour
{
    /// <summary>The lines shown, oldest first.</summary>
    public List<string> lines = new List<string>();

    public void Add(string text) { lines.Add(text); }
    public void Clear() { lines.Clear(); }
}

public class UIScrollView : MonoBehaviour { }
