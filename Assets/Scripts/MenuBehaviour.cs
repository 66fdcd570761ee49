#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Used for storing all of the menu button actions. <br />
/// Introduces game settings menus.
/// </summary>
public class MenuBehaviour : MonoBehaviour
{
    [SerializeField]
    private Canvas gameSettings, settings, mainMenu;
    private GameInfo gameInfo;

    private void Start()
    {
        gameSettings.enabled = false;
        settings.enabled = false;
        gameInfo = GameObject.Find("_GameInfo").GetComponent<GameInfo>();
    }
    // Main menu buttons.
    public void ShowGameSettings()
    {
        gameSettings.enabled = true;
        settings.enabled = false;
        mainMenu.enabled = false;
    }
    public void ShowSettings()
    {
        settings.enabled = true;
        gameSettings.enabled = false;
        mainMenu.enabled = false;
    }
    public void ShowMainMenu()
    {
        mainMenu.enabled = true;
        gameSettings.enabled = false;
        settings.enabled = false;
    }
    // Game settings buttons.
    public void StartGame()
    {
        // Make sure everything is acceptable before continuing.
        if (gameInfo.WavesCount > 0 && gameInfo.Coins > 0)
        {
            // In the end, actually start the game.
            SceneManager.LoadScene("Map");
        }
    }
    public void Quit()
    {
        #if UNITY_EDITOR
            EditorApplication.isPlaying = false;
        #endif
        Application.Quit();
    }
    // On change buttons. Text that is no number sets 0, which StartGame refuses.
    public void SetWavesCount(string input)
    {
        int.TryParse(input, out gameInfo.WavesCount);
    }
    public void SetCoins(string input)
    {
        int.TryParse(input, out gameInfo.Coins);
    }
    public void WaveSizeToggled(int index)
    {
        switch (index)
        {
            case 1:
                gameInfo.WaveSizeMin = 2;
                gameInfo.WaveSizeMax = 8;
                break;
            case 2:
                gameInfo.WaveSizeMin = 4;
                gameInfo.WaveSizeMax = 16;
                break;
            case 3:
                gameInfo.WaveSizeMin = 8;
                gameInfo.WaveSizeMax = 32;
                break;
        }
    }
    public void EnemiesDifficultyToggled(int index)
    {
        switch (index)
        {
            case 1:
                gameInfo.EnemiesDifficulty = 1;
                break;
            case 2:
                gameInfo.EnemiesDifficulty = 2;
                break;
            case 3:
                gameInfo.EnemiesDifficulty = 3;
                break;
            case 4:
                gameInfo.EnemiesDifficulty = 5;
                break;
        }
    }
}
