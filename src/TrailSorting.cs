/*
 * Applies the Inspector's sorting layer and order to the object's TrailRenderer once, in Awake.
 */
using UnityEngine;

public class TrailSorting : MonoBehaviour
{
    private TrailRenderer tr;
    public int sortingOrder;
    public string sortingLayerName = "Gamespace";
    // Use this for initialization
    void Awake()
    {
        tr = GetComponent<TrailRenderer>();
        tr.sortingLayerName = sortingLayerName;
        tr.sortingOrder = sortingOrder;
    }
}
