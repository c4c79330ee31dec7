using UnityEngine;

/// <summary>
/// Applies the inspector sorting layer and order to this object's MeshRenderer on Awake; requires a
/// MeshRenderer on the same object.
/// </summary>
public class MeshSorting : MonoBehaviour
{
	public string sortingLayerName = "Gamespace";
	public int sortingOrder = 0;
    MeshRenderer tr;
	
	void Awake()
	{
		tr = GetComponent<MeshRenderer>();
		tr.sortingLayerName = sortingLayerName;
		tr.sortingOrder = sortingOrder;
	}
}
