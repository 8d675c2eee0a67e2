// Stand-in for 2D Toolkit (tk2d): sprites, clipped bars and text meshes keep what the scripts set, and
// a button sends its target the method named for a click, press or release.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
}

/// <summary>A bar: the part of [ClipRect.x, ClipRect.x + width] that lies in [0, 1] shows.</summary>
public class tk2dClippedSprite : MonoBehaviour
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public void Commit() { }
}

/// <summary>A button. Nothing happens while its Collider is disabled or its object is inactive.</summary>
public class tk2dUIItem : MonoBehaviour
{
    public GameObject target;
    public string onClick, onPress, onRelease;

    public void Click() => Send(onClick);
    public void Press() => Send(onPress);
    public void Release() => Send(onRelease);

    void Send(string method)
    {
        Collider c = GetComponent<Collider>();
        if (method == null || !gameObject.activeInHierarchy || (c != null && !c.enabled)) return;
        (target ?? gameObject).SendMessage(method, this);
    }
}
