using UnityEngine;

/// <summary>
/// The map (1..6) or stage (1..61) a button stands for.
/// </summary>
public class SelectItem : MonoBehaviour
{
    public int index;
}
