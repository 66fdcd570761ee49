using UnityEngine;

/// <summary>
/// Holds the state of one game: the core's health, the score and the coins. <br />
/// Places the core at the end of the path.
/// </summary>
public class GameMaster : MonoBehaviour
{
    // Core prefab, placed on the last waypoint.
    public GameObject Core;

    public int Health;
    public int MaxHealth = 100;
    public int Score;
    public int Coins;

    private SpawnerBehaviour spawner;

    /// <summary>
    /// Awake, because TileMapGraphics.Start may call GenerateCore before the other Start methods run.
    /// </summary>
    private void Awake()
    {
        // The coins chosen in the menu's game settings.
        Coins = GameObject.Find("_GameInfo").GetComponent<GameInfo>().Coins;
        Health = MaxHealth;
        spawner = GameObject.Find("Spawner").GetComponent<SpawnerBehaviour>();
    }

    public bool Alive()
    {
        return Health > 0;
    }

    /// <summary>
    /// True once the last wave is spawned and no enemy is left on the map.
    /// </summary>
    public bool AllEnemiesKilled()
    {
        return spawner.AllWavesFinished() && GameObject.FindGameObjectsWithTag("Enemy").Length == 0;
    }

    /// <summary>
    /// Puts the core on the last waypoint, where WaypointAgent brings the enemies.
    /// </summary>
    public void GenerateCore()
    {
        Transform lastWaypoint = null;
        foreach (Transform waypoint in GameObject.Find("Waypoints").transform)
        {
            lastWaypoint = waypoint;
        }
        Instantiate(Core, lastWaypoint.position, Quaternion.identity);
    }
}
