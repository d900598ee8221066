/*
 * Puts this object's mesh in the Default sorting layer at order 1, so it draws over order-0
 * renderers in that layer.
 */
using UnityEngine;

public class SetSortingLayerForMeshRednerer : MonoBehaviour 
{

	public void Start()
	{
		GetComponent<MeshRenderer>().sortingLayerName = "Default";
		GetComponent<MeshRenderer>().sortingOrder = 1;
	}
}
