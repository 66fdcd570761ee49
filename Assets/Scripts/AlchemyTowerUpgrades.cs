/*
 * Builds the alchemy tower's stat set for each upgrade path and level, and the gold cost of its
 * next level. The Basic path reads fixed tables for levels 1 to 3. Poison, Weakening and Charming
 * return fixed stats at level 4 and derive later levels from the tower's current stats. GetUpgrade
 * reads tower.Level after LevelUp in TowerBehaviour has raised it, so the level is the one being
 * reached.
 */
using UnityEngine;

/// <summary>
/// Scaled cases fill each field from the tower's current stat, so a field carries the whole new
/// value rather than an increase.
/// </summary>
public class AlchemyTowerUpgrade {
	public AlchemyTowerUpgrade(int minDamage, int maxDamage, float range, float fireRate, int poisonDamage, int onHitHealthReduction, int onHitRegenReduction, int charmChance) {
		MinDamage = minDamage;
		MaxDamage = maxDamage;
		Range = range;
		FireRate = fireRate;
		PoisonDamage = poisonDamage;
		OnHitHealthReduction = onHitHealthReduction;
		OnHitRegenReduction = onHitRegenReduction;
		CharmChance = charmChance;
	}

	public int MinDamage { get; set; }
	public int MaxDamage { get; set; }
	public float Range { get; set; }
	public float FireRate { get; set; }
	public int PoisonDamage { get; set; }
	public int OnHitHealthReduction { get; set; }
	public int OnHitRegenReduction { get; set; }
	public int CharmChance { get; set; }
}

public static class AlchemyTowerUpgrades {
	public static AlchemyTowerUpgrade GetUpgrade(AlchemyTower tower) {
		// A Basic level outside 1 to 3, or any path not listed here, falls through to the null
		// return, which callers pass straight to UpgradeTower.
		switch (tower.Upgrade) {
			case eTower.UpgradeType.Basic:
			switch (tower.Level) {
				case 1:
				return new AlchemyTowerUpgrade(10, 18, 1f, .6f, 0, 4, 0, 0);
				case 2:
				return new AlchemyTowerUpgrade(27, 33, 1.1f, .7f, 0, 8, 0, 0);
				case 3: 
				return new AlchemyTowerUpgrade(36, 42, 1.1f, .75f, 0, 16, 0, 0);
			} 
			break;
			case eTower.UpgradeType.Poison:
			// Level 4 is the first level on this path and uses fixed stats. Higher levels multiply
			// the current stats and truncate them, e.g. MinDamage 45 times 1.28 is 57.6, giving
			// 57, and PoisonDamage 25 becomes 32.
			if (tower.Level == 4) {
				return new AlchemyTowerUpgrade(45, 55, 1.2f, 1f, 25, 0, 0, 0);
			}
			else {
				return new AlchemyTowerUpgrade( 
				(int)(tower.MinDamage * 1.28f), 
				(int)(tower.MaxDamage * 1.28f), 
				tower.Range * 1.08f,
				tower.FireRate * 1.15f,
				(int)(tower.PoisonDamage * 1.3f),
				0, 0, 0
				);
			}
			case eTower.UpgradeType.Weakening:
			if (tower.Level == 4) {
				return new AlchemyTowerUpgrade(42, 52, 1.2f, 1f, 0, 15, 20, 0);
			} else {
				// Weakening adds flat amounts to its reductions instead of scaling them, e.g. 15
				// and 20 become 30 and 40, and it zeroes poison.
				return new AlchemyTowerUpgrade(
				(int)(tower.MinDamage * 1.32f), 
				(int)(tower.MaxDamage * 1.32f), 
				tower.Range * 1.1f, 
				tower.FireRate * 1.15f, 
				0, 
				tower.OnHitHealthReduction + 15, 
				tower.OnHitRegenReduction + 20, 
				0);
				}
			case eTower.UpgradeType.Charming:
			if (tower.Level == 4) {
				return new AlchemyTowerUpgrade(45, 50, 1.2f, 1f, 0, 0, 0, 40);
			}
			else {
				// Charm chance grows slowly by truncation, e.g. 40 becomes 42 and then 44.
				return new AlchemyTowerUpgrade(
				(int)(tower.MinDamage * 1.33f), 
				(int)(tower.MaxDamage * 1.33f), 
				tower.Range * 1.08f, 
				tower.FireRate * 1.15f, 
				0, 0, 0, 
				(int)(tower.CharmChance * 1.05f)
				);
			}
		}

		return null;
	}

	/// <summary>
	/// Costs the step to Level + 1. Branch paths multiply the current UpgradeCost by the factor
	/// squared, e.g. 900 times 1.55 times 1.55 gives 2162, and Charming's 1.6 squared gives 2304.
	/// </summary>
	public static int GetNextLevelUpgradeCost(Tower tower) {
		switch (tower.Upgrade) {
			case eTower.UpgradeType.Basic:
				// A level-0 tower gets LvlOneUpgradeCost. A Basic tower already at level 4 or more
				// matches no case and gets 0.
				switch (tower.Level + 1) {
					case 1:
					return LvlOneUpgradeCost;
					case 2:
					return 290;
					case 3:
					return 400;
					case 4:
					return 900;
				}
				break;
			case eTower.UpgradeType.Poison:
			return (int)(tower.UpgradeCost * 1.55f * 1.55f);
			case eTower.UpgradeType.Weakening:
			return (int)(tower.UpgradeCost * 1.55f * 1.55f);
			case eTower.UpgradeType.Charming:
			return (int)(tower.UpgradeCost * 1.6f * 1.6f);
		} 

		// Returns 0 for paths with no cost rule here, such as the beam and hunter paths.
		return 0;
	}

	public static int MinDamage = 10;
	public static int MaxDamage = 14;
	public static float Range = 1f;
	public static float FireRate = 0.5f;

	public static int PoisonDamage = 0;
	public static int OnHitHealthReduction = 2;
	public static int OnHitRegenReduction = 0;
	public static int CharmChance = 0;

	public static int BuildCost = 120;
	/// <summary>
	/// Public and mutable, so changing it changes what GetNextLevelUpgradeCost returns for the
	/// first level.
	/// </summary>
	public static int LvlOneUpgradeCost = 180;
}
