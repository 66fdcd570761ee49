using UnityEngine;

/// <summary>
/// A beam tower adds armour-ignore values and a one-time on-hit reduction on top of the base tower
/// stats.
/// </summary>
public class BeamTower : Tower
{
    /// <summary>
    /// Makes the enemy armor ignore the first layer of enemies magic armor (regen armor), as much as it's indicated
    /// </summary>
    public int LightIgnore { get; set; }

    /// <summary>
    /// Makes the enemy armor ignore the second layer of enemies magic armor (health armor), as much as it's indicated
    /// </summary>
    public int ShadowIgnore { get; set; }

    /// <summary>
    /// Represents the additional damage that will be dealt 
    /// once if the ray collides with an enemy. Damage is dealt to both protection layers (regen shield an HP)
    /// </summary>
    public int OnHitResReduction { get; set; }


    /// <summary>
    /// Custom contructor for tower with full set of parameters
    /// </summary>
    /// <param name="range">The range in which tower can deal damage</param>
    /// <param name="minDamage">Lower bound of the damage on the variety scale</param>
    /// <param name="maxDamage">Upper bound of the damage on the variety scale</param>
    /// <param name="fireRate">Reloading time between two consecutive missiles</param>        
    /// <param name="lightIgnore">Makes the enemy armor ignore the first layer of enemies magic armor (regen armor), as much as it's indicated</param>
    /// <param name="shadowIgnore">Makes the enemy armor ignore the second layer of enemies magic armor (health armor), as much as it's indicated</param>
    /// <param name="onHitResReduction">Represents the additional damage that will be dealt once if the ray collides with an enemy. Damage is dealt to both protection layers (regen shield an HP)</param>
    public BeamTower(float range, int minDamage, int maxDamage, float fireRate, int upgradeCost, int lightIgnore, int shadowIgnore,
                      int onHitResReduction)
        : base(range, minDamage, maxDamage, fireRate, upgradeCost, eTower.TowerType.BeamTower)
    {
        // These values can be set freely here, and UpgradeTower later overwrites them with
        // whatever the upgrade holds.
        this.LightIgnore = lightIgnore;
        this.ShadowIgnore = shadowIgnore;
        this.OnHitResReduction = onHitResReduction;
    }

    /// <summary>
    /// Custom contructor with the default values used
    /// </summary>
    public BeamTower()
        : base(BeamTowerUpgrades.Range, BeamTowerUpgrades.MinDamage, BeamTowerUpgrades.MaxDamage, BeamTowerUpgrades.FireRate,
                BeamTowerUpgrades.LvlOneUpgradeCost, eTower.TowerType.BeamTower)
    {
        // Default construction gives a level-one beam tower built from the BeamTowerUpgrades
        // defaults.
        this.LightIgnore = BeamTowerUpgrades.LightIgnore;
        this.ShadowIgnore = BeamTowerUpgrades.ShadowIgnore;
        this.OnHitResReduction = BeamTowerUpgrades.OnHitResReduction;
    }

    /// <summary>
    /// Upgrades this particular tower based on the given upgrade
    /// </summary>
    /// <param name="upgrade">The upgrade to be applied</param>
    public void UpgradeTower(BeamTowerUpgrade upgrade)
    {
        // The next cost is read before any stat is changed, because GetNextLevelUpgradeCost is
        // given this tower in its current state.
        this.UpgradeCost = BeamTowerUpgrades.GetNextLevelUpgradeCost(this);
        // The upgrade's values replace the current ones outright, so they are absolute per-level
        // values rather than increments.
        this.Range = upgrade.Range;
        this.MinDamage = upgrade.MinDamage;
        this.MaxDamage = upgrade.MaxDamage;
        this.FireRate = upgrade.FireRate;
        this.LightIgnore = upgrade.LightIgnore;
        this.ShadowIgnore = upgrade.ShadowIgnore;
        this.OnHitResReduction = upgrade.OnHitResReduction;
    }
}
