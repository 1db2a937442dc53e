/*
 * Each time the object is enabled, sets every Renderer on it and its active children to the same
 * sortingOrder, order.
 */
using UnityEngine;

public class ParticalDepth : MonoBehaviour {

    public int order;
    
    private void OnEnable()
    {
        Renderer[] render = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in render)
        {
            r.sortingOrder = order;
        }
    }
}
