/*
 * Hides its canvas at start, then checks the "_GameMaster" object every frame for a loss or for
 * all enemies being killed. On the first frame either holds, it writes the score and a result
 * header, shows the canvas and sets time scale to zero to freeze play. MainMenu sets time scale
 * back to 1 before loading the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndGameBehaviour : MonoBehaviour {
    private Canvas canvas;
    [SerializeField]
    public Text header;
    [SerializeField]
    public Text scoreText;
    private GameMaster gameMaster;

    // Use this for initialization
    void Start() {
        canvas = GetComponent<Canvas>();
        canvas.enabled = false;
        gameMaster = GameObject.Find("_GameMaster").GetComponent<GameMaster>();

    }

    // Update is called once per frame
    void Update() {
        // The canvas.enabled check makes each branch fire only once; if loss and win hold in the
        // same frame, the loss branch shows the canvas first and the win branch is skipped.
        if (!gameMaster.Alive() && !canvas.enabled) {
            OnGameEnd();
            header.text = "You have lost hte game";
            canvas.enabled = true;
            Time.timeScale = 0;
        }
        if (gameMaster.AllEnemiesKilled() && !canvas.enabled) {
            OnGameEnd();
            header.text = "You have won the game";
            canvas.enabled = true;
            Time.timeScale = 0;
        }
    }

    private void OnGameEnd() {
        scoreText.text = gameMaster.Score.ToString();
    }

    public void MainMenu() {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Menu");
    }

    public void Quit() {
        Application.Quit();
    }
}
