/*
 * Lets an effect object remove itself by destroying its own GameObject when DeleteObject is
 * called.
 */
using UnityEngine;

public class EffectsCycle : MonoBehaviour 
{
	public void DeleteObject()
	{
		Destroy (gameObject);
	}
}
