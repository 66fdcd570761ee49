using UnityEngine;

/// <summary>
/// Used for sorting layers of the particle system.
/// </summary>
public class ParticleSystemLayer : MonoBehaviour
{
    public string LayerName;
    public int SortingOrder;
    private ParticleSystem particles;

    // Start is called before the first frame update
    private void Start()
    {
        particles = GetComponent<ParticleSystem>();
        // Sorting layer and order are properties of the Renderer on the same object, so both are
        // applied once at Start.
        particles.GetComponent<Renderer>().sortingLayerName = LayerName;
        particles.GetComponent<Renderer>().sortingOrder = SortingOrder;
    }
}
