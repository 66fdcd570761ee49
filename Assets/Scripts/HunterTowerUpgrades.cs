/*
 * Supplies the stats and prices for a hunter tower's upgrades. HunterTowerUpgrade carries eight
 * combat stats, and the static class holds default stats, a build cost and the first upgrade
 * price. GetUpgrade picks new stats from the tower's upgrade branch and level. The Basic branch
 * reads fixed tables for levels 1–3. Crossbow, Balista and Catapult return fixed values at level 4
 * and otherwise scale the tower's current stats. GetNextLevelUpgradeCost splits by branch the same
 * way to price the next level.
 */
using System;

/// <summary>
/// Set of stats that GetUpgrade builds for one level; the constructor takes its arguments in the
/// same order as the properties are declared.
/// </summary>
public class HunterTowerUpgrade
{
    public HunterTowerUpgrade(int minDamage, int maxDamage, float range, float fireRate, int armorIgnore, int onHitArmorReduction, int minAoeDamage, int maxAoeDamage)
    {
        MinDamage = minDamage;
        MaxDamage = maxDamage;
        Range = range;
        FireRate = fireRate;
        ArmorIgnore = armorIgnore;
        OnHitArmorReduction = onHitArmorReduction;
        MinAoeDamage = minAoeDamage;
        MaxAoeDamage = maxAoeDamage;
    }

    public int MinDamage { get; set; }
    public int MaxDamage { get; set; }
    public float Range { get; set; }
    public float FireRate { get; set; }
    public int ArmorIgnore { get; set; }
    public int OnHitArmorReduction { get; set; }
    public int MinAoeDamage { get; set; }
    public int MaxAoeDamage { get; set; }
}

public static class HunterTowerUpgrades
{
    /// <summary>
    /// Default stats as public static fields, so any code can read or overwrite them at runtime.
    /// </summary>
    public static int MinDamage = 8;
    public static int MaxDamage = 12;
    public static float Range = 1f;
    public static float FireRate = 0.6f;
    public static int ArmorIgnore = 0;
    public static int OnHitArmorReduction = 2;
    public static int MinAoeDamage = 0;
    public static int MaxAoeDamage = 0;

    public static int BuildCost = 100;
    /// <summary>
    /// GetNextLevelUpgradeCost returns this when a Basic tower at level 0 asks for level 1.
    /// </summary>
    public static int LvlOneUpgradeCost = 140;

    /// <summary>
    /// Reads the tower's Upgrade and Level and returns a new stat set; it does not change the
    /// tower.
    /// </summary>
    public static HunterTowerUpgrade GetUpgrade(HunterTower tower)
    {
        switch (tower.Upgrade)
        {
            case eTower.UpgradeType.Basic:
                switch (tower.Level)
                {
                    case 1:
                        // Basic levels are fixed tables; the damage range, range, fire rate and
                        // armor reduction rise at each level.
                        return new HunterTowerUpgrade(14, 19, 1.05f, 0.7f, 0, 4, 0, 0);
                    case 2:
                        return new HunterTowerUpgrade(20, 24, 1.1f, 0.8f, 0, 8, 0, 0);
                    case 3:
                        return new HunterTowerUpgrade(26, 31, 1.15f, 0.9f, 0, 16, 0, 0);
                }
                break;
            case eTower.UpgradeType.Crossbow:
                // Level 4 is a fixed set; any other level scales the stats the tower holds when
                // called, so calling twice on unchanged stats gives the same result.
                if (tower.Level == 4)
                {
                    return new HunterTowerUpgrade(55, 65, 1.2f, 1f, 0, 30, 0, 0);
                }

                // The int casts truncate, e.g. MinDamage 26 * 1.45 = 37.7 becomes 37; this branch
                // always gives ArmorIgnore 0 and adds 20 to armor reduction.
                return new HunterTowerUpgrade(
                    (int)(tower.MinDamage * 1.45f),
                    (int)(tower.MaxDamage * 1.43f),
                    tower.Range * 1.08f,
                    tower.FireRate * 1.2f,
                    0,
                    tower.OnHitArmorReduction + 20,
                    0, 0);
            case eTower.UpgradeType.Balista:
                if (tower.Level == 4)
                {
                    return new HunterTowerUpgrade(60, 70, 1.2f, 1f, 11, 15, 20, 30);
                }

                // ArmorIgnore is recomputed from the level, not scaled: at Level 2 it is 10 +
                // 1.414 * 2 = 12.83, truncated to 12. AoE damage scales from its current value, so
                // zero AoE stays zero here.
                return new HunterTowerUpgrade(
                    (int)(tower.MinDamage * 1.45f),
                    (int)(tower.MaxDamage * 1.45f),
                    tower.Range * 1.08f,
                    tower.FireRate * 1.1f,
                    (int)(10 + Math.Sqrt(tower.Level) * tower.Level),
                    tower.OnHitArmorReduction + 12,
                    (int)(tower.MinAoeDamage * 1.35f),
                    (int)(tower.MaxAoeDamage * 1.35f));
            case eTower.UpgradeType.Catapult:
                if (tower.Level == 4)
                {
                    return new HunterTowerUpgrade(62, 76, 1.2f, 1f, 20, 20, 40, 60);
                }

                // Same shape as Balista with a base of 20 for ArmorIgnore: at Level 3, 20 + 1.732
                // * 3 = 25.196 becomes 25.
                return new HunterTowerUpgrade(
                    (int)(tower.MinDamage * 1.45f),
                    (int)(tower.MaxDamage * 1.5f),
                    tower.Range * 1.08f,
                    tower.FireRate * 1.1f,
                    (int)(20 + Math.Sqrt(tower.Level) * tower.Level),
                    tower.OnHitArmorReduction + 20,
                    (int)(tower.MinAoeDamage * 1.45f),
                    (int)(tower.MaxAoeDamage * 1.5f));
        }

        // Reached for Basic levels outside 1–3 and for any upgrade type the switch does not list.
        return null;
    }

    /// <summary>
    /// Basic prices come from tower.Level + 1. Branch prices multiply the current UpgradeCost by a
    /// factor twice, e.g. 810 * 1.5 * 1.5 = 1822.5, truncated to 1822.
    /// </summary>
    public static int GetNextLevelUpgradeCost(Tower tower)
    {
        switch (tower.Upgrade)
        {
            case eTower.UpgradeType.Basic:
                switch (tower.Level + 1)
                {
                    case 1:
                        return LvlOneUpgradeCost;
                    case 2:
                        return 260;
                    case 3:
                        return 380;
                    case 4:
                        return 810;
                }
                break;
            case eTower.UpgradeType.Crossbow:
                return (int)(tower.UpgradeCost * 1.5f * 1.5f);
            case eTower.UpgradeType.Balista:
                return (int)(tower.UpgradeCost * 1.52f * 1.52f);
            case eTower.UpgradeType.Catapult:
                return (int)(tower.UpgradeCost * 1.55f * 1.55f);
        }

        // Zero when a Basic tower's next level is not 1–4, or the upgrade type is not listed.
        return 0;
    }
}
