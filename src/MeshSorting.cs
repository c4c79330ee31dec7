/*
 * Applies the sorting layer and order set in the Inspector to this GameObject's MeshRenderer,
 * once, in Awake.
 */
using UnityEngine;

public class MeshSorting : MonoBehaviour
{
	public string sortingLayerName = "Gamespace";
	public int sortingOrder = 0;
    MeshRenderer meshRenderer;
	
	void Awake()
	{
		meshRenderer = GetComponent<MeshRenderer>();
		meshRenderer.sortingLayerName = sortingLayerName;
		meshRenderer.sortingOrder = sortingOrder;
	}
}
