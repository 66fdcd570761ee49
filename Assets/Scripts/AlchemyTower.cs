using UnityEngine;

/// <summary>
/// An alchemy tower adds poison, on-hit reductions and a charm chance on top of the base tower
/// stats.
/// </summary>
public class AlchemyTower : Tower
{
    /// <summary>
    /// This is a value of how much damage enemy will take after it's health reaches 0 and poison gets dealt with it
    /// </summary>
    public int PoisonDamage { get; set; }

    /// <summary>
    /// This is the base value of damage that enemy will deal if it first collides with the tower
    /// </summary>
    public int OnHitHealthReduction { get; set; }

    /// <summary>
    /// This is the additional on-hit amount, added to the HP damage, that represents 
    /// the damage that will be payed when the enemy's shield reach 0.
    /// </summary>
    public int OnHitRegenReduction { get; set; }
    
    /// <summary>
    /// The chance for an enemy to get "charmed" or switched to the other side of it's own army. 0- no chance, 1-always
    /// </summary>
    public int CharmChance { get; set; }

    /// <summary>
    /// Custom contructor for tower with full set of parameters
    /// </summary>
    /// <param name="range">The range in which tower can deal damage</param>
    /// <param name="minDamage">Lower bound of the damage on the variety scale</param>
    /// <param name="maxDamage">Upper bound of the damage on the variety scale</param>
    /// <param name="fireRate">Reloading time between two consecutive missiles</param>        
    /// <param name="poisonDamage">This is a value of how much damage enemy will take after it's health reaches 0 and poison gets dealt with it</param>
    /// <param name="onHitHealthReduction">This is the base value of damage that enemy will deal if it first collides with the tower</param>
    /// <param name="onHitRegenReduction">This is the additional on-hit amount, added to the HP damage, that represents the damage that will be payed when the enemy's shield reach 0.</param>
    /// <param name="charmChance">Chance that enemy will get switched to the on the other side of the battlefield</param>
    public AlchemyTower(float range, int minDamage, int maxDamage, float fireRate, int upgradeCost, int poisonDamage, int onHitHealthReduction,
                        int onHitRegenReduction, int charmChance)
        : base(range, minDamage, maxDamage, fireRate, upgradeCost, eTower.TowerType.AlchemyTower)
    {
        // These properties are public and settable, so they can be changed after construction
        // without going through UpgradeTower.
        this.PoisonDamage = poisonDamage;
        this.OnHitHealthReduction = onHitHealthReduction;
        this.OnHitRegenReduction = onHitRegenReduction;
        this.CharmChance = charmChance;
    }

    /// <summary>
    /// Custom contructor with the default values used
    /// </summary>
    public AlchemyTower()
        : base(AlchemyTowerUpgrades.Range, AlchemyTowerUpgrades.MinDamage, AlchemyTowerUpgrades.MaxDamage, AlchemyTowerUpgrades.FireRate,
               AlchemyTowerUpgrades.LvlOneUpgradeCost, eTower.TowerType.AlchemyTower)
    {
        // The parameterless constructor builds a level-one tower from the AlchemyTowerUpgrades
        // defaults, including the level-one upgrade cost.
        this.PoisonDamage = AlchemyTowerUpgrades.PoisonDamage;
        this.OnHitHealthReduction = AlchemyTowerUpgrades.OnHitHealthReduction;
        this.OnHitRegenReduction = AlchemyTowerUpgrades.OnHitRegenReduction;
        this.CharmChance = AlchemyTowerUpgrades.CharmChance;
    }

    /// <summary>
    /// Upgrades this particular tower based on the given upgrade
    /// </summary>
    /// <param name="upgrade">The upgrade to be applied</param>
    public void UpgradeTower(AlchemyTowerUpgrade upgrade)
    {
        // The cost is computed first, while the tower still holds its current stats, because
        // GetNextLevelUpgradeCost receives this tower. Moving this line after the stat changes
        // would pass it the upgraded tower instead.
        this.UpgradeCost = AlchemyTowerUpgrades.GetNextLevelUpgradeCost(this);
        // Each stat is replaced by the upgrade's value, not added to it, so an upgrade must carry
        // the full stats for its level.
        this.Range = upgrade.Range;
        this.MinDamage = upgrade.MinDamage;
        this.MaxDamage = upgrade.MaxDamage;
        this.FireRate = upgrade.FireRate;
        this.PoisonDamage = upgrade.PoisonDamage;
        this.OnHitHealthReduction = upgrade.OnHitHealthReduction;
        this.OnHitRegenReduction = upgrade.OnHitRegenReduction;
        this.CharmChance = upgrade.CharmChance;
    }
}
