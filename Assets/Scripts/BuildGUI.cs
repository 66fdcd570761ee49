using UnityEngine;

/// <summary>
/// Used for building towers on free tiles. <br />
/// Opened by a right click on the map (TileMapMouse).
/// </summary>
public class BuildGUI : MonoBehaviour
{
    #region Variables
    // Tower prefabs, in eTower.TowerType order.
    public GameObject[] TowerPrefabs;
    // Shown when there are not enough coins.
    public GameObject TbxWarning;
    // Private reference to different game objects.
    private GameMaster gameMaster;
    private TileMapGraphics tgMap;
    // Reference to the tile the menu was opened on.
    private Tile selectedTile;
    #endregion

    #region Events
    void Start()
    {
        // These lookups need scene objects with exactly these names.
        tgMap = GameObject.Find("TileMap").GetComponent<TileMapGraphics>();
        gameMaster = GameObject.Find("_GameMaster").GetComponent<GameMaster>();
        // Disable the build GUI by default.
        this.gameObject.SetActive(false);
        // Set the warning bar disabled by default.
        TbxWarning.SetActive(false);
    }
    #endregion

    #region Methods
    /// <summary>
    /// Opens on a free buildable tile, the same test as TowerGUI's, and closes on any other.
    /// </summary>
    public void Show(Tile tile)
    {
        if (tile.CanBuildOn && !tile.IsOccupied)
        {
            selectedTile = tile;
            // Disable the warning gui for sure.
            TbxWarning.SetActive(false);
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Called from a tower button with an eTower.TowerType.
    /// </summary>
    public void Build(int towerType)
    {
        int buildCost = 0;
        switch ((eTower.TowerType)towerType)
        {
            case eTower.TowerType.BeamTower:
                buildCost = BeamTowerUpgrades.BuildCost;
                break;
            case eTower.TowerType.HunterTower:
                buildCost = HunterTowerUpgrades.BuildCost;
                break;
            case eTower.TowerType.AlchemyTower:
                buildCost = AlchemyTowerUpgrades.BuildCost;
                break;
            case eTower.TowerType.GoldMine:
                buildCost = GoldMineUpgrades.BuildCost;
                break;
        }
        if (gameMaster.Coins >= buildCost)
        {
            gameMaster.Coins -= buildCost;
            // The tower goes on the tile's corner, where TowerGUI looks for it; its child centres
            // itself in the tile.
            Instantiate(TowerPrefabs[towerType], new Vector3(selectedTile.Position.x * tgMap.tileSize, -selectedTile.Position.y * tgMap.tileSize, 0), Quaternion.identity);
            selectedTile.IsOccupied = true;
            this.gameObject.SetActive(false);
        }
        // If we don't have enough coins, it will show that GUI.
        else
        {
            TbxWarning.SetActive(true);
        }
    }
    #endregion
}
