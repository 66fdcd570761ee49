using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Used for builded towers. <br />
/// Contains all variables that can be seen on that GUI.
/// </summary>
public class TowerGUI : MonoBehaviour
{
    #region Variables
    // Text allow add new texboxes.
    public Text TowerType,
                Damage,
                Range,
                FireRate,
                TowerLevel,
                UpgradeCost,
                UpgradeType;
    // Useful references to things on that GUI.
    public GameObject TbxWarning,
                      HunterStatsHolder,
                      BeamStatsHolder,
                      AlchemyStatsHolder,
                      MineStatsHolder,
                      UpgradeGUI;
    // Private reference to different game objects.
    private GameMaster gameMaster;
    private TileMapGraphics tgMap;
    private TowerBehaviour hoveredTower;
    private TowerBehaviour prevHoveredTower;
    // Reference to the clicked tower.
    private TowerBehaviour clickedTower;

    // Used for range highlighting.
    private TowerRangeHighlighter towerHighlighter;
    #endregion

    #region Events
    void Start()
    {
        prevHoveredTower = null;
        // Initialize private objects.
        tgMap = GameObject.Find("TileMap").GetComponent<TileMapGraphics>();
        // These lookups need scene objects with exactly these names.
        gameMaster = GameObject.Find("_GameMaster").GetComponent<GameMaster>();
        towerHighlighter = GameObject.Find("TowerRangeHighlighter").GetComponent<TowerRangeHighlighter>();
        // Disable the tower GUI by default.
        this.gameObject.SetActive(false);
        // Set the warning bar disabled by default.
        TbxWarning.SetActive(false);
        // Disable all unsure upgrades paths.
        BeamStatsHolder.SetActive(false);
        HunterStatsHolder.SetActive(false);
        AlchemyStatsHolder.SetActive(false);
        MineStatsHolder.SetActive(false);
        // Disable the upgrade GUI too.
        UpgradeGUI.SetActive(false);
        UpgradeGUI.SetActive(false);
    }
    #endregion

    #region Methods
    // Set the new values based on the clicked tower.
    private void SetValues()
    {
        TowerType.text = clickedTower.Type.ToString();
        Damage.text = $"{clickedTower.Tower.MinDamage}-{clickedTower.Tower.MaxDamage}";
        Range.text = clickedTower.Tower.Range.ToString();
        FireRate.text = clickedTower.Tower.FireRate.ToString();
        TowerLevel.text = clickedTower.Tower.Level.ToString();
        UpgradeCost.text = clickedTower.Tower.UpgradeCost.ToString();
        UpgradeType.text = clickedTower.Tower.Upgrade.ToString();
        // We disable od all stats holders
        BeamStatsHolder.SetActive(false);
        HunterStatsHolder.SetActive(false);
        AlchemyStatsHolder.SetActive(false);
        MineStatsHolder.SetActive(false);
        // And check wich we should set and then enable..
        switch (clickedTower.Tower.Type)
        {
            case eTower.TowerType.BeamTower:
                // Each stat box is looked up by child object name inside its holder. Renaming a
                // child in the scene would make this lookup return null.
                BeamStatsHolder.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "tbxIgnoresLight").text = (clickedTower.Tower as BeamTower).LightIgnore.ToString();
                BeamStatsHolder.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "tbxIgnoresShadow").text = (clickedTower.Tower as BeamTower).ShadowIgnore.ToString();
                BeamStatsHolder.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "tbxOnHitResReduction").text = (clickedTower.Tower as BeamTower).OnHitResReduction.ToString();
                BeamStatsHolder.SetActive(true);
                break;
            case eTower.TowerType.HunterTower:
                HunterStatsHolder.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "tbxIgnoresArmor").text = (clickedTower.Tower as HunterTower).ArmorIgnore.ToString();
                HunterStatsHolder.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "tbxOnHitArmorReduction").text = (clickedTower.Tower as HunterTower).OnHitArmorReduction.ToString();
                HunterStatsHolder.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "tbxAoEDamage").text = $"{(clickedTower.Tower as HunterTower).MinAoeDamage}-{(clickedTower.Tower as HunterTower).MaxAoeDamage}";
                HunterStatsHolder.SetActive(true);
                break;
            case eTower.TowerType.AlchemyTower:
                AlchemyStatsHolder.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "tbxPoisonDamage").text = (clickedTower.Tower as AlchemyTower).PoisonDamage.ToString();
                AlchemyStatsHolder.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "tbxOnHitHealthReduction").text = (clickedTower.Tower as AlchemyTower).OnHitHealthReduction.ToString();
                AlchemyStatsHolder.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "tbxOnHitRegenReduction").text = (clickedTower.Tower as AlchemyTower).OnHitRegenReduction.ToString();
                AlchemyStatsHolder.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "tbxCharmChance").text = (clickedTower.Tower as AlchemyTower).CharmChance.ToString();
                AlchemyStatsHolder.SetActive(true);
                break;
            case eTower.TowerType.GoldMine:
                MineStatsHolder.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "tbxGoldPerSec").text = (clickedTower.Tower as GoldMine).GoldPerSec.ToString();
                MineStatsHolder.SetActive(true);
                break;
        }
    }
    // Destory the collided tower.
    public void Destory()
    {
        // The tile is found by turning the tower parent's world position back into grid
        // coordinates, with y negated because rows grow downward. For example, with tileSize 2 and
        // the parent at (6, -4), this gives tile (3, 2). Marking it Empty and no longer occupied
        // lets the tile be built on again.
        Tile tile = tgMap.Map.FindTile(x => x.Position == new Vector2(clickedTower.transform.parent.position.x / tgMap.tileSize, -clickedTower.transform.parent.position.y / tgMap.tileSize));
        tile.Type = eTileType.Texture.Empty;
        tile.IsOccupied = false;
        // We destroyed the whole placed tower: the parent that BuildGUI put on the tile.
        Destroy(clickedTower.transform.parent.gameObject);
        // We can disable the tower GUI back again.
        this.gameObject.SetActive(false);
    }
    // Upgrade the collided tower.
    public void Upgrade()
    {
        // For the level-3 path choice the coins are checked again and deducted later, in
        // FirstUpgrade, SecondUpgrade or ThirdUpgrade, once the player picks a path.
        if (gameMaster.Coins >= clickedTower.Tower.UpgradeCost)
        {
            // On the third level, the upgrade path has to be chosen.
            if (clickedTower.Tower.Level == 3 && !(clickedTower.Tower is GoldMine))
            {
                // We define upgrade value based on the tower type.
                switch (clickedTower.Tower.Type)
                {
                    case eTower.TowerType.BeamTower:
                        // Button captions are found by child object name. The UpgradeGUI hierarchy
                        // must keep these exact names, or the lookup returns null.
                        UpgradeGUI.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "btnFirstUpgradeText").text = "Light";
                        UpgradeGUI.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "btnSecondUpgradeText").text = "Shadow";
                        UpgradeGUI.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "btnThirdUpgradeText").text = "Suppressing";
                        break;
                    case eTower.TowerType.HunterTower:
                        UpgradeGUI.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "btnFirstUpgradeText").text = "Crossbow";
                        UpgradeGUI.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "btnSecondUpgradeText").text = "Balista";
                        UpgradeGUI.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "btnThirdUpgradeText").text = "Catapult";
                        break;
                    case eTower.TowerType.AlchemyTower:
                        UpgradeGUI.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "btnFirstUpgradeText").text = "Poison";
                        UpgradeGUI.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "btnSecondUpgradeText").text = "Weakening";
                        UpgradeGUI.GetComponentsInChildren<Text>().FirstOrDefault(x => x.gameObject.name == "btnThirdUpgradeText").text = "Charming";
                        break;
                }
                // And, finally, we make it active.
                UpgradeGUI.SetActive(true);
            }
            // Otherwise, we can just upgrade the tower normally.
            else
            {
                // Deduct first, then LevelUp, so the cost charged is the one for the current
                // level, before LevelUp can change it.
                gameMaster.Coins -= clickedTower.Tower.UpgradeCost;
                clickedTower.LevelUp();
            }
            // Make sure to disable the warning GUI.
            if (TbxWarning.activeSelf)
            {
                TbxWarning.SetActive(false);
            }
        }
        // If we don't have enough coins, it will show that GUI.
        else
        {
            TbxWarning.SetActive(true);
        }
        // Runs on both success and failure, so the panel always shows the tower's current level
        // and cost.
        this.SetValues();
    }
    /// <summary>
    /// Called from the first path button. The chosen upgrade is stored before LevelUp so the
    /// level-up sees the new specialisation.
    /// </summary>
    public void FirstUpgrade()
    {
        // Coins may have been spent since Upgrade opened the choice, so they are checked again.
        if (gameMaster.Coins < clickedTower.Tower.UpgradeCost)
        {
            TbxWarning.SetActive(true);
            return;
        }
        // Set the upgrade.
        switch (clickedTower.Tower.Type)
        {
            case eTower.TowerType.BeamTower:
                clickedTower.Tower.Upgrade = eTower.UpgradeType.LightBeam;
                break;
            case eTower.TowerType.HunterTower:
                clickedTower.Tower.Upgrade = eTower.UpgradeType.Crossbow;
                break;
            case eTower.TowerType.AlchemyTower:
                clickedTower.Tower.Upgrade = eTower.UpgradeType.Poison;
                break;
        }
        // Same order as the normal upgrade: pay the current level's cost, then level up.
        gameMaster.Coins -= clickedTower.Tower.UpgradeCost;
        clickedTower.LevelUp();
        // Refresh / set again the values.
        this.SetValues();
        // Disable the upgrade GUI back.
        UpgradeGUI.SetActive(false);
    }
    /// <summary>
    /// Second path button. Same order as FirstUpgrade: set the path, pay, level up, refresh, close.
    /// </summary>
    public void SecondUpgrade()
    {
        // Coins may have been spent since Upgrade opened the choice, so they are checked again.
        if (gameMaster.Coins < clickedTower.Tower.UpgradeCost)
        {
            TbxWarning.SetActive(true);
            return;
        }
        // Set the upgrade.
        switch (clickedTower.Tower.Type)
        {
            case eTower.TowerType.BeamTower:
                clickedTower.Tower.Upgrade = eTower.UpgradeType.ShadowBeam;
                break;
            case eTower.TowerType.HunterTower:
                clickedTower.Tower.Upgrade = eTower.UpgradeType.Balista;
                break;
            case eTower.TowerType.AlchemyTower:
                clickedTower.Tower.Upgrade = eTower.UpgradeType.Weakening;
                break;
        }
        gameMaster.Coins -= clickedTower.Tower.UpgradeCost;
        clickedTower.LevelUp();
        // Refresh / set again the values.
        this.SetValues();
        // Disable the upgrade GUI back.
        UpgradeGUI.SetActive(false);
    }
    /// <summary>
    /// Third path button. Same order as FirstUpgrade.
    /// </summary>
    public void ThirdUpgrade()
    {
        // Coins may have been spent since Upgrade opened the choice, so they are checked again.
        if (gameMaster.Coins < clickedTower.Tower.UpgradeCost)
        {
            TbxWarning.SetActive(true);
            return;
        }
        // Set the upgrade.
        switch (clickedTower.Tower.Type)
        {
            case eTower.TowerType.BeamTower:
                clickedTower.Tower.Upgrade = eTower.UpgradeType.SupressingBeam;
                break;
            case eTower.TowerType.HunterTower:
                clickedTower.Tower.Upgrade = eTower.UpgradeType.Catapult;
                break;
            case eTower.TowerType.AlchemyTower:
                clickedTower.Tower.Upgrade = eTower.UpgradeType.Charming;
                break;
        }
        gameMaster.Coins -= clickedTower.Tower.UpgradeCost;
        clickedTower.LevelUp();
        // Refresh / set again the values.
        this.SetValues();
        // Disable the upgrade GUI back.
        UpgradeGUI.SetActive(false);
    }
    /// <summary>
    /// Closes the path choice without paying or changing the tower.
    /// </summary>
    public void CloseUpgrade()
    {
        // Disable the upgrade GUI back.
        UpgradeGUI.SetActive(false);
    }

    /// <summary>
    /// Free buildable tiles and tiles that are neither buildable nor occupied both close the panel.
    /// Only an occupied tile opens it.
    /// </summary>
    public void OnLeftClick(Tile tile)
    {
        // If we click the track or linked to track.
        if (tile.CanBuildOn && !tile.IsOccupied)
        {
            // Disable / close the tower GUI.
            this.gameObject.SetActive(false);
        }
        // Or if we click tile with tower attached to that tile.
        else if (tile.IsOccupied)
        {
            List<GameObject> towers = GameObject.FindGameObjectsWithTag("Tower").ToList();
            // This is the reverse of the grid-to-world mapping. With tileSize 2, tile (3, 2)
            // matches a tower parent at (6, -4). The positions are compared with exact float
            // equality, so tower parents must sit exactly on those positions.
            GameObject clickedTowerParent = towers.Find(x => x.transform.position.x == (tile.Position.x * tgMap.tileSize) && x.transform.position.y == (-tile.Position.y * tgMap.tileSize));
            // Any of them colided.
            if (clickedTowerParent != null)
            {
                // The tower parent is kept only to locate the TowerBehaviour on its child. Every
                // later action works through clickedTower.
                clickedTower = clickedTowerParent.GetComponentInChildren<TowerBehaviour>();

                // Show the gui.
                this.gameObject.SetActive(true);
                // Disable the warning gui and a path choice left open for another tower.
                TbxWarning.SetActive(false);
                UpgradeGUI.SetActive(false);
                // Set the values.
                this.SetValues();
            }
        }
        // If we click somewhere else.
        else
        {
            // Disable / close the tower GUI.
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the range circle of the tower under the cursor and hides it when the cursor is over an
    /// empty tile.
    /// </summary>
    public void OnHover(Tile tile)
    {
        // If we hover the track or linked to track.
        if (tile.CanBuildOn && !tile.IsOccupied)
        {
            // Disable the range highlighter if needed.
            if (towerHighlighter.HighlighterEnabled())
            {
                towerHighlighter.DisableHighlighter();
            }
        }
        // Or if we hover tile with a tower attached to that tile.
        else if (tile.IsOccupied)
        {
            List<GameObject> towers = GameObject.FindGameObjectsWithTag("Tower").ToList();
            GameObject hoveredTowerParent = towers.Find(x => x.transform.position.x == (tile.Position.x * tgMap.tileSize) && x.transform.position.y == (-tile.Position.y * tgMap.tileSize));
            // Any of them colided.
            if (hoveredTowerParent != null)
            {
                hoveredTower = hoveredTowerParent.GetComponentInChildren<TowerBehaviour>();
                // The highlighter is only reset when the cursor moves to a different tower, or
                // when it was hidden while on the same tower. This avoids resetting it on every
                // hover call.
                if (prevHoveredTower != hoveredTower)
                {
                    towerHighlighter.SetHighlighter(hoveredTower.Tower.Range,
                                                    hoveredTower.transform.position);
                }
                else if (!towerHighlighter.HighlighterEnabled())
                {
                    towerHighlighter.SetHighlighter(hoveredTower.Tower.Range,
                                                    hoveredTower.transform.position);
                }
                // Remembered so that hovering the same tower again does not redraw the circle.
                prevHoveredTower = hoveredTower;
            }
        }
        // If we aren't hovering nothing at all and highlighter enabled, disable it.
        else if (towerHighlighter.HighlighterEnabled())
        {
            towerHighlighter.DisableHighlighter();
        }
    }
    #endregion
}
