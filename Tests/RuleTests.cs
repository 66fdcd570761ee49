/*
 * Checks game rules against the running game and its objects: which tile types can be built on,
 * enemy stats and the health bar's pixels, the range square's size, and the spread of wave sizes.
 * Each test that uses the scene begins with Play.Menu or Play.Map, so it starts from a new run
 * with Random seeded to 1.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, where a slip would give a wrong game without stopping it.
public class RuleTests
{
    [Fact]
    public void OnlyEmptyGoldVeinAndRuinsTilesCanBeBuiltOn()
    {
        // Equal compares the two sequences in order, and Enum.GetValues lists members by their
        // underlying value, so the expected array has to follow the enum's value order.
        Assert.Equal(new[] { eTileType.Texture.Empty, eTileType.Texture.GoldVein, eTileType.Texture.Ruins },
                     Enum.GetValues<eTileType.Texture>().Where(type => new Tile(new Vector2(0, 0), type).CanBuildOn));
    }

    [Theory]
    [InlineData(2, 28, 5)] // 20 + ((3 - 1) + 2) * 2
    [InlineData(3, 50, 6)] // 20 + ((3 - 1) + 3) * 6
    public void AnEnemysHealthGrowsBySixAStepFromDifficultyThree(int difficulty, int health, int damage)
    {
        Play.Menu();
        // The difficulty is set through the Menu before the enemy is made, so the values that
        // SetNewEnemy assigns can reflect it.
        Play.Run("call Menu EnemiesDifficultyToggled " + difficulty);
        EnemyBehaviour enemy = new GameObject("Enemy").AddComponent<EnemyBehaviour>();
        enemy.SetNewEnemy(3, 6.5f);
        Assert.Equal((health, health, damage, 6.5f), (enemy.Enemy.Health, enemy.Enemy.MaxHealth, enemy.Enemy.Damage, enemy.Enemy.Speed));
    }

    [Fact]
    public void TheHealthBarIsGreenForTheHealthLeftAndRedForTheRest()
    {
        Play.Map();
        EnemyBehaviour enemy = GameObject.FindGameObjectsWithTag("Enemy").Single().GetComponent<EnemyBehaviour>();
        SpriteRenderer bar = enemy.GetComponentInChildren<HealthBar>().GetComponent<SpriteRenderer>();
        // 5 of 22 health: 50 * 5 / 22 = 11.4, so 11 green columns and 39 red.
        enemy.Enemy.Health = 5;
        enemy.OnEnemyHitted();
        Color[] pixels = bar.sprite.texture.GetPixels();
        Assert.True(bar.enabled);
        // Pixels run row by row, so i % 50 is the column: in each of the 5 rows, columns 0 to 10
        // must be green and columns 11 to 49 red.
        Assert.All(Enumerable.Range(0, 50 * 5), i => Assert.Equal(i % 50 < 11 ? Color.green : Color.red, pixels[i]));
        enemy.Enemy.Health = 0;
        enemy.OnEnemyHitted();
        Assert.All(bar.sprite.texture.GetPixels(), pixel => Assert.Equal(Color.red, pixel));
    }

    [Fact]
    public void TheRangeSquareCoversTwiceTheRangePlusOneTilesAFractionIncluded()
    {
        Play.Map();
        TowerRangeHighlighter range = Play.Get<TowerRangeHighlighter>("TowerRangeHighlighter");
        Texture2D tile = new Texture2D(50, 50);
        tile.SetPixels(0, 0, 50, 50, Enumerable.Repeat(Color.cyan, 50 * 50).ToArray());
        range.HighlightSprite = Sprite.Create(tile, new Rect(0, 0, 50, 50), new Vector2(0.5f, 0.5f));
        range.SetHighlighter(1.25f, new Vector2(3.5f, -2.5f));
        Texture2D square = range.GetComponent<SpriteRenderer>().sprite.texture;
        // A range of 1.25 gives 2 * 1.25 + 1 = 3.5 tiles, and at 50 pixels a tile that is 175
        // pixels a side.
        Assert.Equal((175, 175), (square.width, square.height));
        Assert.All(square.GetPixels(), pixel => Assert.Equal(Color.cyan, pixel));
        Assert.Equal(new Vector3(3.5f, -2.5f, 0), range.transform.position);
    }

    [Fact]
    public void WaveSizesRunFromEachSettingsMinimumToBelowItsMaximum()
    {
        foreach ((int toggle, int min, int max) in new[] { (1, 2, 8), (2, 4, 16), (3, 8, 32) })
        {
            Play.Menu();
            // 150 waves give enough draws to reach both ends of the range. For toggle 1 the sizes
            // must span 2 to 7, so the maximum itself never occurs.
            Play.Run("call Menu SetWavesCount 150", "call Menu WaveSizeToggled " + toggle, "call Menu SetCoins 100", "call Menu StartGame");
            int[] sizes = Play.Get<SpawnerBehaviour>("Spawner").Waves.Select(wave => wave.Size).ToArray();
            Assert.Equal((min, max - 1), (sizes.Min(), sizes.Max()));
        }
    }
}
