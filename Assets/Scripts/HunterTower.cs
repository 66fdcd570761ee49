using UnityEngine;

/// <summary>
/// A hunter tower adds armour ignore, permanent armour reduction and an area damage range on top of
/// the base stats.
/// </summary>
public class HunterTower : Tower
{
    /// <summary>
    /// Represents the amount of reduction of enemy armor, just for the hit that deals gets hit
    /// </summary>
    public int ArmorIgnore { get; set; }

    /// <summary>
    /// Represents the amount of permanent reduction of enemy armor
    /// </summary>
    public int OnHitArmorReduction { get; set; }

    /// <summary>
    /// Defines the lower bound of the damage variety of the Area Of Effect that will be dealt to surounding enemies
    /// </summary>
    public int MinAoeDamage { get; set; }

    /// <summary>
    /// Defines the upper bound of the damage variety of the Area Of Effect that will be dealt to surounding enemies
    /// </summary>
    public int MaxAoeDamage { get; set; }

    /// <summary>
    /// Custom contructor for tower with full set of parameters
    /// </summary>
    /// <param name="range">The range in which tower can deal damage</param>
    /// <param name="minDamage">Lower bound of the damage on the variety scale</param>
    /// <param name="maxDamage">Upper bound of the damage on the variety scale</param>
    /// <param name="fireRate">Reloading time between two consecutive missiles</param>        
    /// <param name="armorIgnore">Represents the amount of reduction of enemy armor, just for the hit that deals gets hit</param>
    /// <param name="onHitArmorReduction">Represents the amount of permanent reduction of enemy armor</param>
    /// <param name="minAoeDamage">Defines the lower bound of the damage variety of the Area Of Effect that will be dealt to surounding enemies</param>
    /// <param name="maxAoeDamage">Defines the upper bound of the damage variety of the Area Of Effect that will be dealt to surounding enemies</param>
    public HunterTower(float range, int minDamage, int maxDamage, float fireRate, int upgradeCost, int armorIgnore, int onHitArmorReduction,
                      int minAoeDamage, int maxAoeDamage)
        : base(range, minDamage, maxDamage, fireRate, upgradeCost, eTower.TowerType.HunterTower)
    {
        // Nothing checks that MinAoeDamage is no greater than MaxAoeDamage, so the caller has to
        // keep that order.
        this.ArmorIgnore = armorIgnore;
        this.OnHitArmorReduction = onHitArmorReduction;
        this.MinAoeDamage = minAoeDamage;
        this.MaxAoeDamage = maxAoeDamage;
    }

    /// <summary>
    /// Custom contructor with the default values used
    /// </summary>
    public HunterTower()
        : base(HunterTowerUpgrades.Range, HunterTowerUpgrades.MinDamage, HunterTowerUpgrades.MaxDamage,
               HunterTowerUpgrades.FireRate, HunterTowerUpgrades.LvlOneUpgradeCost, eTower.TowerType.HunterTower)
    {
        // Default construction gives a level-one hunter tower built from the HunterTowerUpgrades
        // defaults.
        this.ArmorIgnore = HunterTowerUpgrades.ArmorIgnore;
        this.OnHitArmorReduction = HunterTowerUpgrades.OnHitArmorReduction;
        this.MinAoeDamage = HunterTowerUpgrades.MinAoeDamage;
        this.MaxAoeDamage = HunterTowerUpgrades.MaxAoeDamage;
    }

    /// <summary>
    /// Upgrades this particular tower based on the given upgrade
    /// </summary>
    /// <param name="upgrade">The upgrade to be applied</param>
    public void UpgradeTower(HunterTowerUpgrade upgrade)
    {
        // The cost is computed from the tower before its stats are overwritten, so it reflects the
        // level being left.
        this.UpgradeCost = HunterTowerUpgrades.GetNextLevelUpgradeCost(this);
        // Every stat is replaced by the upgrade's value, including both AoE bounds, so the upgrade
        // must carry the complete set for its level.
        this.Range = upgrade.Range;
        this.MinDamage = upgrade.MinDamage;
        this.MaxDamage = upgrade.MaxDamage;
        this.FireRate = upgrade.FireRate;
        this.ArmorIgnore = upgrade.ArmorIgnore;
        this.OnHitArmorReduction = upgrade.OnHitArmorReduction;
        this.MinAoeDamage = upgrade.MinAoeDamage;
        this.MaxAoeDamage = upgrade.MaxAoeDamage;
    }
}
