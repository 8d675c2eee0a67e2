/*
 * Once at start, applies the sorting layer named by _name and the order index to every line, trail
 * or particle renderer on this GameObject, so they draw in the chosen 2D layer.
 */
using UnityEngine;

public class SortLayerInGame : MonoBehaviour
{
    public string _name;
    public int index;
    void Start()
    {
        // Renderer types missing from the GameObject are skipped, and later edits to the fields
        // have no effect.
        if (this.GetComponent<LineRenderer>() != null)
        {
            this.GetComponent<LineRenderer>().sortingLayerName = _name;
            this.GetComponent<LineRenderer>().sortingOrder = index;
        }
        if (this.GetComponent<TrailRenderer>() != null)
        {
            this.GetComponent<TrailRenderer>().sortingLayerName = _name;
            this.GetComponent<TrailRenderer>().sortingOrder = index;
        }
        if (this.GetComponent<ParticleRenderer>() != null)
        {
            this.GetComponent<ParticleRenderer>().sortingLayerName = _name;
            this.GetComponent<ParticleRenderer>().sortingOrder = index;
        }
    }
}
