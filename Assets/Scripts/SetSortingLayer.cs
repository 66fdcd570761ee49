using UnityEngine;

public class SetSortingLayer : MonoBehaviour
{

	public string sortingLayerName;    // Use this for the name of the sorting layer
	public int sortingOrder;                 // Use this for the order within the sorting layer
	/// <summary>
	/// Renderer is assigned on Start, so the layer and order apply from the first frame.
	/// </summary>
	void Start ()
	{
		GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
} 
