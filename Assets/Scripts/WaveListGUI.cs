using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Used for displaying wave data on the wave list by using the WaveGUI script.
/// Calculates when should add a new wave.
/// </summary>
public class WaveListGUI : MonoBehaviour
{
    #region Variables
    // Template used for adding / removing a wave of wave list GUI.
    [SerializeField]
    private GameObject waveTemplate;
    private SpawnerBehaviour spawner;
    #endregion

    #region Events
    private void Awake()
    {
        spawner = GameObject.Find("Spawner").GetComponent<SpawnerBehaviour>();
        // Subscribing in Awake means the handlers are attached before any Start method runs.
        spawner.WavesGenerated += Spawner_WavesGenerated;
        spawner.WaveEnded += Spawner_WaveEnded;
    }
    #endregion

    #region Methods
    private void Spawner_WaveEnded(object sender, System.EventArgs e)
    {
        Debug.Log("Removing GUI wave.");
        // The name must match the "Wave{Number}" pattern given at creation. If it is not found,
        // nothing is removed.
        GameObject wave = GameObject.Find($"Wave{spawner.CurrentWave.Number}");
        if (wave != null)
        {
            Destroy(wave);
        }
    }
    private void Spawner_WavesGenerated(object sender, System.EventArgs e)
    {
        Debug.Log("Generating GUI waves.");
        foreach (Wave wave in spawner.Waves)
        {
            // The template stays in the scene as the source for every clone.
            GameObject newWave = Instantiate(waveTemplate);
            newWave.name = $"Wave{wave.Number}";
            newWave.SetActive(true);
            // Set wave number, wave type and wave size.
            newWave.GetComponent<WaveGUI>()
                   .SetWave(wave.Number, spawner.SpawnableGameObjects[wave.EnemyType].name, wave.Size, wave.EnemyType);
            // NOTE 1. Change the icon, accordingly to the enemy type.
            // NOTE 2. We have to set the parent to actually make it visible. SetParent original number to false to make sure we won't mess other instances.
            newWave.transform.SetParent(waveTemplate.transform.parent, false);
        }
    }
    #endregion
}
