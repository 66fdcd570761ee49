/// <summary>
/// Holds a beam tower's base stats and costs, and works out its stats and next upgrade price from
/// its Upgrade path and Level. For Basic, GetUpgrade uses a fixed table for levels 1 to 3. For each
/// branch path it returns fixed values at level 4, and at other levels it scales the tower's
/// current stats. GetNextLevelUpgradeCost uses a Basic price table keyed on the next level, and on
/// the branch paths it multiplies the tower's current UpgradeCost. Combinations that match no case
/// give null or 0.
/// </summary>
public static class BeamTowerUpgrades
{
	public static int MinDamage = 10;
	public static int MaxDamage = 16;
	public static float Range = 1f;
	public static float FireRate = 0.5f;
	public static int LightIgnore = 10;
	public static int ShadowIgnore = 10;
	public static int OnHitResReduction = 0;

	public static int BuildCost = 150;

	public static int LvlOneUpgradeCost = 200;

	public static BeamTowerUpgrade GetUpgrade(BeamTower tower)
	{
		switch (tower.Upgrade)
		{
			case eTower.UpgradeType.Basic:
				switch (tower.Level)
				{
					case 1: return new BeamTowerUpgrade(20, 28, 1.1f, 0.55f, 20, 20, 0);
					case 2: return new BeamTowerUpgrade(33, 43, 1.2f, 0.6f, 30, 30, 0);
					case 3: return new BeamTowerUpgrade(49, 61, 1.3f, 0.65f, 40, 40, 0);
				}
				// Basic levels outside 1 to 3 fall through to null.
				break;
			case eTower.UpgradeType.LightBeam:
				{
					// Level 4 is the fixed first step of the branch. For other levels, at level 9
					// the offset is sqrt(9)*9 = 27, so the fifth and sixth arguments become -7 and
					// 67.
					if (tower.Level == 4)
					{
						return new BeamTowerUpgrade(90, 105, 1.4f, 0.7f, 20, 40, 0);
					}
					else
						return new BeamTowerUpgrade(
								(int)(tower.MinDamage * 1.5f),
								(int)(tower.MaxDamage * 1.5f),
								tower.Range * 1.1f,
								tower.FireRate * 1.05f,
								(int)(20 - System.Math.Sqrt(tower.Level) * tower.Level),
								(int)(40 + System.Math.Sqrt(tower.Level) * tower.Level),
								0);
				}
			case eTower.UpgradeType.ShadowBeam:
				{
					if (tower.Level == 4)
					{
						return new BeamTowerUpgrade(90, 105, 1.4f, 0.7f, 40, 20, 0);
					}
					else
						return new BeamTowerUpgrade(
								(int)(tower.MinDamage * 1.5f),
								(int)(tower.MaxDamage * 1.5f),
								tower.Range * 1.1f,
								tower.FireRate * 1.05f,
								(int)(40 + System.Math.Sqrt(tower.Level) * tower.Level),
								(int)(20 - System.Math.Sqrt(tower.Level) * tower.Level),
								0);
				}
			case eTower.UpgradeType.SupressingBeam:
				{
					if (tower.Level == 4)
					{
						return new BeamTowerUpgrade(90, 105, 1.4f, 0.75f, 30, 30, 4);
					}
					else
						return new BeamTowerUpgrade(
								(int)(tower.MinDamage * 1.5f),
								(int)(tower.MaxDamage * 1.5f),
								tower.Range * 1.08f,
								tower.FireRate * 1.08f,
								(int)(30 + System.Math.Sqrt(tower.Level) * tower.Level),
								(int)(30 + System.Math.Sqrt(tower.Level) * tower.Level),
								tower.OnHitResReduction + 6);
				}
		}
		// Reached only for a Basic level outside 1 to 3, or an Upgrade with no case.
		return null;
	}

	public static int GetNextLevelUpgradeCost(Tower tower)
	{
		switch (tower.Upgrade)
		{
			case eTower.UpgradeType.Basic:
				// Priced by the level being bought, so a Level 0 tower pays LvlOneUpgradeCost,
				// which is 200.
				switch (tower.Level + 1)
				{
					case 1:
						return LvlOneUpgradeCost;
					case 2:
						return 300;
					case 3:
						return 450;
					case 4:
						return 1000;
				}
				break;
			case eTower.UpgradeType.LightBeam:
				// An UpgradeCost of 1000 gives 1600 for the next step.
				return (int)(tower.UpgradeCost * 1.6f);
			case eTower.UpgradeType.ShadowBeam:
				return (int)(tower.UpgradeCost * 1.6f);
			case eTower.UpgradeType.SupressingBeam:
				return (int)(tower.UpgradeCost * 1.65f);
		}
		return 0;
	}
}
