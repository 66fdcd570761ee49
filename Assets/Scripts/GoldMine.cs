using UnityEngine;

/// <summary>
/// A gold mine has zero range, damage and fire rate, so only GoldPerSec and the upgrade cost give
/// it any effect.
/// </summary>
public class GoldMine : Tower
{

    /// <summary>
    /// The amount of gold that will be given to the player each second
    /// </summary>
    public int GoldPerSec { get; set; }

    /// <summary>
    /// Indicates if the gold mine is enhanced/upgraded at least once
    /// </summary>
    public bool IsEnhanced { get; private set; }

    /// <summary>
    /// Custom contructor for tower with full set of parameters
    /// </summary>
    /// <param name="goldPerSec">The amount of gold that will be given to the player each second</param>    
    public GoldMine(int upgradeCost, int goldPerSec, bool isEnhanced)
        : base(0f, 0, 0, 0f, upgradeCost, eTower.TowerType.GoldMine)
    {
        // Both the income and the enhanced flag come from the caller here, and nothing checks them
        // against each other.
        this.GoldPerSec = goldPerSec;
        this.IsEnhanced = isEnhanced;
    }

    /// <summary>
    /// Custom contructor with the default values used
    /// </summary>
    public GoldMine()
        : base(0f, 0, 0, 0f, GoldMineUpgrades.LvlOneUpgradeCost, eTower.TowerType.GoldMine)
    {
        // IsEnhanced is not set here, so it stays false until the first upgrade.
        this.GoldPerSec = GoldMineUpgrades.GoldPerSec;
    }

    /// <summary>
    /// Upgrades this particular tower based on the given upgrade
    /// </summary>
    /// <param name="upgrade">The upgrade to be applied</param>
    public void UpgradeTower(GoldMineUpgrade upgrade)
    {
        // The next-level cost is computed before GoldPerSec changes, because the calculation
        // receives this mine.
        this.UpgradeCost = GoldMineUpgrades.GetNextLevelUpgradeCost(this);
        this.GoldPerSec = upgrade.GoldPerSec;
        this.IsEnhanced = true;
    }
}
