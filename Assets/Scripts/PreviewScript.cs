/*
 * Slides its object along its local x axis at one unit per second.
 */
using UnityEngine;

public class PreviewScript : MonoBehaviour
{

    void Update()
    {
        transform.Translate(Time.deltaTime * 1.0f, 0, 0);
    }
}
