/*
 * Labels a slider's value as a speed such as "2x", and applies each new value the slider reports
 * to Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSpeedBehaviour : MonoBehaviour {
    [SerializeField]
    public Slider gameSpeed;
    private Text text;
    // Use this for initialization
    void Start() {
        text = GetComponent<Text>();
        // At start only the label is set; the time scale is left unchanged until the slider value
        // changes.
        text.text = string.Format("{0}x",gameSpeed.value);
        gameSpeed.onValueChanged.AddListener(GameSpeedValueChanged);
        
    }

    private void GameSpeedValueChanged(float value) {
        text.text = string.Format("{0}x", value);
        Time.timeScale = value;
    }
}
