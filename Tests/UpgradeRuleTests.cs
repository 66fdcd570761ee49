/*
 * Pins each tower's upgrade costs and stats by driving BeamTower, HunterTower, AlchemyTower and
 * GoldMine through their upgrade tables directly, with no scene. BasicCosts walks the three basic
 * levels. The other tests set Level, Upgrade and UpgradeCost in an initializer so they start at a
 * chosen row.
 */
using System;
using System.Collections.Generic;
using Xunit;

// The upgrade rules that the towers rest on, run through real towers.
public class UpgradeRuleTests
{
    // Levels a Basic tower from 0 to 3, as TowerBehaviour.LevelUp does, and lists its cost at each level.
    private static List<int> BasicCosts<T>(T tower, Action<T> upgrade) where T : Tower
    {
        // The cost before any upgrade comes first, so the list holds four entries, one for each of
        // levels 0 to 3.
        List<int> costs = new List<int> { tower.UpgradeCost };
        for (int level = 1; level <= 3; level++)
        {
            // Level is set before the upgrade because GetUpgrade picks its row from the level; at
            // 0 or 4 it gives null.
            tower.Level = level;
            upgrade(tower);
            costs.Add(tower.UpgradeCost);
        }
        // Ending at level 4 lets the caller check that GetNextLevelUpgradeCost gives 0 once the
        // tower is past the basic table.
        tower.Level = 4;
        return costs;
    }

    [Fact]
    public void EachKindsBasicCostTableEndsInZeroPastIt()
    {
        BeamTower beam = new BeamTower();
        HunterTower hunter = new HunterTower();
        AlchemyTower alchemy = new AlchemyTower();

        Assert.Equal(new[] { 200, 300, 450, 1000 }, BasicCosts(beam, t => t.UpgradeTower(BeamTowerUpgrades.GetUpgrade(t))));
        Assert.Equal(new[] { 140, 260, 380, 810 }, BasicCosts(hunter, t => t.UpgradeTower(HunterTowerUpgrades.GetUpgrade(t))));
        Assert.Equal(new[] { 180, 290, 400, 900 }, BasicCosts(alchemy, t => t.UpgradeTower(AlchemyTowerUpgrades.GetUpgrade(t))));
        Assert.Equal((49, 61, 1.3f), (beam.MinDamage, beam.MaxDamage, beam.Range));
        Assert.Equal(0, BeamTowerUpgrades.GetNextLevelUpgradeCost(beam));
        Assert.Equal(0, HunterTowerUpgrades.GetNextLevelUpgradeCost(hunter));
        Assert.Equal(0, AlchemyTowerUpgrades.GetNextLevelUpgradeCost(alchemy));
    }

    [Fact]
    public void GetUpgradeHasNoRowOutsideBasicLevelsOneToThree()
    {
        foreach (int level in new[] { 0, 4 })
        {
            Assert.Null(BeamTowerUpgrades.GetUpgrade(new BeamTower { Level = level }));
            Assert.Null(HunterTowerUpgrades.GetUpgrade(new HunterTower { Level = level }));
            Assert.Null(AlchemyTowerUpgrades.GetUpgrade(new AlchemyTower { Level = level }));
        }
    }

    [Fact]
    public void APathsCostAndStatsCompoundFromTheCurrentOnes()
    {
        // The path's first row is reached by setting level 4 and an upgrade path directly, with
        // the basic table's last cost as the starting UpgradeCost.
        BeamTower beam = new BeamTower { Level = 4, Upgrade = eTower.UpgradeType.LightBeam, UpgradeCost = 1000 };
        beam.UpgradeTower(BeamTowerUpgrades.GetUpgrade(beam));
        // From 1000 to 1600 and then to 2560, the cost grows by 1.6 each time. Damage grows by
        // 1.5: 90 becomes 135, and 105 becomes 157.5, kept as 157.
        Assert.Equal((1600, 90, 105), (beam.UpgradeCost, beam.MinDamage, beam.MaxDamage));
        beam.Level = 5;
        beam.UpgradeTower(BeamTowerUpgrades.GetUpgrade(beam));
        Assert.Equal((2560, 135, 157), (beam.UpgradeCost, beam.MinDamage, beam.MaxDamage));

        HunterTower hunter = new HunterTower { Level = 4, Upgrade = eTower.UpgradeType.Crossbow, UpgradeCost = 810 };
        hunter.UpgradeTower(HunterTowerUpgrades.GetUpgrade(hunter));
        Assert.Equal(1822, hunter.UpgradeCost);
        AlchemyTower alchemy = new AlchemyTower { Level = 4, Upgrade = eTower.UpgradeType.Poison, UpgradeCost = 900 };
        alchemy.UpgradeTower(AlchemyTowerUpgrades.GetUpgrade(alchemy));
        Assert.Equal((2162, 25), (alchemy.UpgradeCost, alchemy.PoisonDamage));
    }

    [Fact]
    public void AGoldMinesUpgradeRaisesItsGoldAndItsCost()
    {
        GoldMine mine = new GoldMine();
        Assert.Equal((20, 337), (mine.GoldPerSec, mine.UpgradeCost));
        // As in BasicCosts, the level is raised before each upgrade, since GetUpgrade reads its
        // row from it.
        mine.Level = 1;
        mine.UpgradeTower(GoldMineUpgrades.GetUpgrade(mine));
        Assert.Equal((40, 614), (mine.GoldPerSec, mine.UpgradeCost));
        mine.Level = 2;
        mine.UpgradeTower(GoldMineUpgrades.GetUpgrade(mine));
        Assert.Equal((60, 1119), (mine.GoldPerSec, mine.UpgradeCost));
    }
}
