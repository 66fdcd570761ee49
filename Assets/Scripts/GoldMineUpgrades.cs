/// <summary>
/// Gold mine income and cost rules. Income grows linearly with level, and each upgrade costs the
/// current UpgradeCost times 1.35 squared.
/// </summary>
public class GoldMineUpgrade
{
	public GoldMineUpgrade(int goldPerSec)
	{
		GoldPerSec = goldPerSec;
	}

	public int GoldPerSec{get;set;}
}

public static class GoldMineUpgrades
{
	public static int GoldPerSec = 20;
	public static int BuildCost = 250;

	public static int LvlOneUpgradeCost = (int)(BuildCost * 1.35);

	public static GoldMineUpgrade GetUpgrade(GoldMine tower)
	{
		// Level 2 yields 3 * 20 = 60 per second.
		return new GoldMineUpgrade((tower.Level + 1) * GoldPerSec);
	}

	public static int GetNextLevelUpgradeCost(Tower tower)
	{
		return (int)(tower.UpgradeCost * 1.35 * 1.35);
	}
}
