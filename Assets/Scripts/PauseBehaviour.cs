using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Used for pause UI canvas actions. <br />
/// Pauses the game by changing timescale to 0.
/// </summary>
public class PauseBehaviour : MonoBehaviour
{
    private Canvas canvas;
    private Slider sldGameSpeed;

    // Start is called before the first frame update
    private void Start()
    {
        canvas = GetComponent<Canvas>();
        // This needs a scene object named sldGameSpeed with a Slider.
        sldGameSpeed = GameObject.Find("sldGameSpeed").GetComponent<Slider>();
        canvas.enabled = false;
    }

    // Update is called once per frame
    private void Update()
    {
        // If we press P, we can pause the game and show the canvas.
        if (Input.GetKeyDown(KeyCode.P))
        {
            // Toggle the canvas.
            canvas.enabled = !canvas.enabled;
            // On resume, play speed goes back to the slider's value rather than 1. A timescale of
            // 0 stops scaled time while paused.
            Time.timeScale = canvas.enabled ? 0f : sldGameSpeed.value;
        }
    }
}
