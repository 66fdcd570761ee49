/*
 * Xunit tests that drive the game through Play with the same text commands Program reads, then
 * check scene objects, texts, coins and the captured console output. Each test starts from
 * Play.Menu or Play.Map, some with chosen waves or coins, and moves time with "wait" commands in
 * 0.02-second frames or with Play.Until up to a limit. Spawned counts the "Spawning new enemy"
 * lines in that output. The expected costs, damage ranges and health values are the game's own
 * numbers, so changing a formula in the game means changing the matching figures here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// One test for each of the game's jobs (../shared/jobs.md), played as the Player plays them.
public class JobTests
{
    [Fact]
    public void MainMenuButtonsSwitchTheThreeCanvases()
    {
        Play.Menu();
        Canvas main = Play.Get<Canvas>("MainMenu"), game = Play.Get<Canvas>("GameSettings"), settings = Play.Get<Canvas>("Settings");
        // Each Show call has to leave exactly one of the three canvases enabled.
        Assert.Equal((true, false, false), (main.enabled, game.enabled, settings.enabled));
        Play.Run("call Menu ShowGameSettings");
        Assert.Equal((false, true, false), (main.enabled, game.enabled, settings.enabled));
        Play.Run("call Menu ShowSettings");
        Assert.Equal((false, false, true), (main.enabled, game.enabled, settings.enabled));
        Play.Run("call Menu ShowMainMenu");
        Assert.Equal((true, false, false), (main.enabled, game.enabled, settings.enabled));
    }

    [Fact]
    public void GameSettingsReachTheGameWhichStartsOnlyWithCoins()
    {
        Play.Menu();
        // With 0 coins StartGame must keep the Menu. The second StartGame with 500 coins loads the
        // Map.
        Play.Run("call Menu SetWavesCount 3", "call Menu WaveSizeToggled 2", "call Menu EnemiesDifficultyToggled 4",
                 "call Menu SetCoins 0", "call Menu StartGame");
        Assert.NotNull(GameObject.Find("Menu"));
        Play.Run("call Menu SetCoins 500", "call Menu StartGame");
        Assert.Null(GameObject.Find("Menu"));
        Assert.Equal(500, Play.Get<GameMaster>("_GameMaster").Coins);
        List<Wave> waves = Play.Get<SpawnerBehaviour>("Spawner").Waves;
        Assert.Equal(3, waves.Count);
        Assert.All(waves, wave => Assert.InRange(wave.Size, 4, 15));
        // Difficulty 5, the fourth toggle: wave 1's enemy has 20 + (0 + 5) * 6 health.
        Assert.Equal(50, GameObject.FindGameObjectsWithTag("Enemy").Single().GetComponent<EnemyBehaviour>().Enemy.MaxHealth);
    }

    [Fact]
    public void TheMapHoldsTilesAPathWithWaypointsTheSpawnerCoinsAndTheCore()
    {
        Play.Map();
        TileMapGraphics graphics = Play.Get<TileMapGraphics>("TileMap");
        TileMapData map = graphics.Map;
        Mesh mesh = graphics.GetComponent<MeshFilter>().mesh;
        // A 20 by 10 map has 21 * 11 = 231 corner vertices and two three-index triangles per tile,
        // 1200 indices.
        Assert.Equal((21 * 11, 20 * 10 * 6), (mesh.vertices.Length, mesh.triangles.Length));

        List<Tile> path = map.GetTiles(eTileType.Texture.Path);
        // The path touches the left and right map edges at exactly one tile each.
        Assert.Single(path, t => t.Position.x == 0);
        Assert.Single(path, t => t.Position.x == 19);
        List<Vector3> waypoints = new List<Vector3>();
        foreach (Transform waypoint in GameObject.Find("Waypoints").transform)
        {
            waypoints.Add(waypoint.position);
        }
        // Rows run down the screen, so -w.y gives the row of a waypoint.
        Assert.All(waypoints, w => Assert.Equal(eTileType.Texture.Path, map.GetTile((int)w.x, (int)-w.y).Type));
        Assert.Equal((0, 19), ((int)waypoints.First().x, (int)waypoints.Last().x));
        // The spawner stands on the first waypoint and the core on the last.
        Assert.Equal(waypoints.First(), GameObject.Find("Spawner").transform.position);
        Assert.Equal(waypoints.Last(), GameObject.Find("Core(Clone)").transform.position);

        // Each tile's picture comes from the atlas, and each waypoint's square is drawn blue on it.
        Texture2D texture = graphics.GetComponent<MeshRenderer>().sharedMaterials[0].mainTexture;
        for (int y = 0; y < 10; y++)
        {
            for (int x = 0; x < 20; x++)
            {
                // The corner pixel of each 50-pixel cell is compared with the atlas slot of that
                // tile's type. For example, a type-2 tile at (3, 4) compares atlas pixel (100, 0)
                // with texture pixel (150, 200).
                Assert.Equal(graphics.terrainTiles.GetPixels((int)map.GetTile(x, y).Type * 50, 0, 1, 1)[0], texture.GetPixels(x * 50, y * 50, 1, 1)[0]);
            }
        }
        // The cell centre is 25 pixels in, so a waypoint at (4, -2) is checked at pixel (225,
        // 125).
        Assert.All(waypoints, w => Assert.Equal(Color.blue, texture.GetPixels((int)w.x * 50 + 25, (int)-w.y * 50 + 25, 1, 1)[0]));

        List<Tile> veins = map.GetTiles(eTileType.Texture.GoldVein);
        Assert.NotEmpty(veins);
        // Each gold vein gets one CoinAnimation copy at its tile's centre, half a tile in on each
        // axis, in the same order as GetTiles lists the veins.
        Assert.Equal(veins.Select(t => new Vector3(t.Position.x + 0.5f, -t.Position.y - 0.5f, 0)),
                     Host.objects.Where(go => go.name == "CoinAnimation(Clone)").Select(go => go.transform.position));
    }

    /// <summary>
    /// Counts every spawn line in all the output so far, so tests compare it with a count taken
    /// earlier.
    /// </summary>
    private static int Spawned() => Regex.Matches(Play.Output.ToString(), "Spawning new enemy").Count;

    [Fact]
    public void WavesAreListedSpawnedApartCountedDownAndRemovedWhenTheyEnd()
    {
        Play.Map(waves: 2);
        SpawnerBehaviour spawner = Play.Get<SpawnerBehaviour>("Spawner");
        string[] icons = { "Enemy", "Enemy2", "Enemy3" };
        foreach (Wave wave in spawner.Waves)
        {
            GameObject entry = GameObject.Find("Wave" + wave.Number);
            Assert.Equal(new[] { wave.Number.ToString(), icons[wave.EnemyType], wave.Size.ToString() },
                         entry.GetComponentsInChildren<Text>().Select(t => t.text));
            Assert.Same(Resources.Load<Sprite>(icons[wave.EnemyType]), entry.GetComponentInChildren<Image>().sprite);
        }
        // Right after the map loads, two waves remain, the countdown reads 25 and the first enemy
        // is already out.
        Assert.Equal(("2", "25", 1), (Play.Text("tbxWavesRemaining"), Play.Text("tbxNextWaveTimer"), Spawned()));
        // The second enemy appears between 3.4 and 3.6 seconds, so the spawn gap falls inside that
        // window.
        Play.Run("wait 3.4");
        Assert.Equal(1, Spawned());
        Play.Run("wait 0.2");
        Assert.Equal(2, Spawned());

        // Invariant formatting keeps a dot in the number, which Program parses with the invariant
        // culture. After wave 1's remaining gaps its last enemy is out, its entry is removed and
        // wave 2's countdown starts again at 25.
        Play.Run(FormattableString.Invariant($"wait {(spawner.Waves[0].Size - 1) * spawner.TimeBetweenSpawns}"));
        Assert.Null(GameObject.Find("Wave1"));
        Assert.NotNull(GameObject.Find("Wave2"));
        Assert.Equal("25", Play.Text("tbxNextWaveTimer"));
        Play.Run("wait 1");
        Assert.Equal("24", Play.Text("tbxNextWaveTimer"));
        Play.Run("wait 24");
        Assert.Equal("1", Play.Text("tbxWavesRemaining"));
    }

    /// <summary>
    /// Counts pure black pixels in the sprite's texture, which the core test uses to see it darken.
    /// </summary>
    private static int BlackPixels(SpriteRenderer renderer) => renderer.sprite.texture.GetPixels().Count(c => c.Equals(Color.black));

    [Fact]
    public void EnemiesWalkThePathToTheCoreWhichTakesTheirDamageAndDarkens()
    {
        Play.Map();
        GameMaster master = Play.Get<GameMaster>("_GameMaster");
        EnemyBehaviour enemy = GameObject.FindGameObjectsWithTag("Enemy").Single().GetComponent<EnemyBehaviour>();
        int damage = enemy.Enemy.Damage;
        SpriteRenderer core = GameObject.Find("Core(Clone)").GetComponent<SpriteRenderer>();
        Assert.Equal(0, BlackPixels(core));

        // The check runs every frame. While the enemy exists it must stand on a path tile, found
        // with the floor of x and of -y, and the loop stops at the core's first loss of health.
        Play.Until(() =>
        {
            Vector3 at = enemy.transform.position;
            Assert.True(!enemy || Play.Tiles.GetTile(Mathf.FloorToInt(at.x), Mathf.FloorToInt(-at.y)).Type == eTileType.Texture.Path);
            return master.Health < master.MaxHealth;
        }, 15);
        Assert.Equal(100 - damage, master.Health);
        // Unity's == null is also true for a destroyed object, which is what this checks.
        Assert.True(enemy == null);
        Play.Run("wait 4");
        // Black pixels are counted only after a 4-second wait.
        Assert.True(BlackPixels(core) > 0);
    }

    [Fact]
    public void ARightClickOnAFreeTileOpensTheBuildMenuWhichBuildsForTheCost()
    {
        Play.Map(coins: 200);
        GameMaster master = Play.Get<GameMaster>("_GameMaster");
        BuildGUI build = Play.Any("BuildGUI").GetComponent<BuildGUI>();
        Tile free = Play.FreeTilesBesidePath().Last();
        // Button 1 is the right click. A path tile must not open the build menu.
        Play.Click(Play.Tiles.GetTiles(eTileType.Texture.Path)[0], 1);
        Assert.False(build.gameObject.activeSelf);
        Play.Click(free, 1);
        Assert.True(build.gameObject.activeSelf);

        Play.Run("call BuildGUI Build 3");
        // Type 3 is the gold mine. At 200 coins it is refused with the warning and nothing is
        // spent, so its cost is above 200.
        Assert.Equal((true, 200), (build.TbxWarning.activeSelf, master.Coins));
        Play.Run("call BuildGUI Build 0");
        // Type 0 is the beam tower, and 200 - 150 leaves 50 coins.
        Assert.Equal((50, true, false), (master.Coins, free.IsOccupied, build.gameObject.activeSelf));
        // At a tile size of 1 the tower root sits on the tile's corner, at (x, -y).
        Assert.Equal(new Vector3(free.Position.x, -free.Position.y, 0), GameObject.FindGameObjectsWithTag("Tower").Single().transform.position);
        Play.Click(free, 1);
        // The tile is now occupied, so a right click on it keeps the menu closed.
        Assert.False(build.gameObject.activeSelf);
    }

    [Fact]
    public void TheTowerPanelShowsStatsUpgradesAndPicksAPathAtLevelThree()
    {
        Play.Map(coins: 3000);
        GameMaster master = Play.Get<GameMaster>("_GameMaster");
        Tile tile = Play.Build(0), other = Play.Build(0);
        Play.Click(tile, 0);
        TowerGUI gui = Play.Get<TowerGUI>("TowerGUI");
        // A new beam tower is level 0 with damage 10-16, and its first upgrade costs 200.
        Assert.Equal(("BeamTower", "10-16", "0", "200"), (Play.Text("TowerType"), Play.Text("Damage"), Play.Text("TowerLevel"), Play.Text("UpgradeCost")));
        Play.Run("call TowerGUI Upgrade", "call TowerGUI Upgrade", "call TowerGUI Upgrade");
        // Two towers at 150 take 3000 down to 2700, so the three upgrades together cost 950 to
        // reach 1750.
        Assert.Equal(("49-61", "3", "1000", 1750), (Play.Text("Damage"), Play.Text("TowerLevel"), Play.Text("UpgradeCost"), master.Coins));

        Play.Run("call TowerGUI Upgrade");
        // At level 3, Upgrade opens the path choice instead of raising the level.
        Assert.True(gui.UpgradeGUI.activeSelf);
        Assert.Equal(new[] { "Light", "Shadow", "Suppressing" }, gui.UpgradeGUI.GetComponentsInChildren<Text>().Select(t => t.text));
        // The choice belongs to its tower: clicking another closes it.
        Play.Click(other, 0);
        Assert.Equal((false, "0"), (gui.UpgradeGUI.activeSelf, Play.Text("TowerLevel")));
        Play.Click(tile, 0);
        Play.Run("call TowerGUI Upgrade", "call TowerGUI CloseUpgrade");
        // CloseUpgrade leaves the level and the coins unchanged.
        Assert.Equal((false, "3", 1750), (gui.UpgradeGUI.activeSelf, Play.Text("TowerLevel"), master.Coins));
        // Coins spent while the choice is open are counted when the path is picked.
        Play.Run("call TowerGUI Upgrade");
        master.Coins = 999;
        Play.Run("call TowerGUI FirstUpgrade");
        // At 999 coins the chosen path is refused with the warning, and the level and coins stay
        // as they were.
        Assert.Equal((true, "3", 999), (gui.TbxWarning.activeSelf, Play.Text("TowerLevel"), master.Coins));
        master.Coins = 1750;
        Play.Run("call TowerGUI Upgrade", "call TowerGUI SecondUpgrade");
        // The second path gives ShadowBeam at level 4 for 1000 coins, from 1750 down to 750.
        Assert.Equal(("ShadowBeam", "4", "90-105", "1600", 750),
                     (Play.Text("UpgradeType"), Play.Text("TowerLevel"), Play.Text("Damage"), Play.Text("UpgradeCost"), master.Coins));

        Play.Run("call TowerGUI Upgrade");
        // The next upgrade costs 1600, more than the 750 left, so it is refused.
        Assert.Equal((true, "4", 750), (gui.TbxWarning.activeSelf, Play.Text("TowerLevel"), master.Coins));
    }

    [Fact]
    public void DestroyingATowerFreesItsTileForANewOne()
    {
        Play.Map();
        Tile tile = Play.Build(0);
        Play.Click(tile, 0);
        Play.Run("call TowerGUI Destory");
        // Destroying frees the tile and removes the tagged tower root.
        Assert.False(tile.IsOccupied);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Tower"));
        Play.Click(tile, 0);
        Play.Build(1, tile);
        // Program.Run prints any caught exception, so the output must show none after building on
        // the freed tile.
        Assert.DoesNotContain("Exception", Play.Output.ToString());
        Assert.True(tile.IsOccupied);
        Assert.Equal(eTower.TowerType.HunterTower, GameObject.FindGameObjectsWithTag("Tower").Single().GetComponentInChildren<TowerBehaviour>().Type);
        Play.Click(tile, 0);
        Assert.Equal("HunterTower", Play.Text("TowerType"));
    }

    [Fact]
    public void TowersShootEnemiesWhoseHealthBarShowsAndWhoseDeathPaysByDifficulty()
    {
        Play.Menu();
        Play.Run("call Menu EnemiesDifficultyToggled 2", "call Menu SetCoins 1000", "call Menu StartGame");
        GameMaster master = Play.Get<GameMaster>("_GameMaster");
        // Wave 1's enemies have 24 health: the first tower's 10 to 15 leave them hurt, the second's
        // 33 to 42 at level 2 kill them.
        List<Tile> free = Play.FreeTilesBesidePath();
        Play.Build(0, free[0]);
        // The second tower stands at least two columns to the right of the first, on another tile
        // beside the path.
        Tile killer = Play.Build(0, free.First(t => t.Position.x >= free[0].Position.x + 2));
        Play.Click(killer, 0);
        Play.Run("call TowerGUI Upgrade", "call TowerGUI Upgrade");
        // 1000 less two 150-coin towers is 700, and the two upgrades cost 500, leaving 200.
        Assert.Equal(200, master.Coins);

        bool barShown = false;
        Play.Until(() =>
        {
            // The bar counts as shown if, in any frame before the first kill, some enemy's
            // HealthBar renderer is enabled with a sprite.
            barShown |= GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponentInChildren<HealthBar>().GetComponent<SpriteRenderer>())
                                  .Any(bar => bar.enabled && bar.sprite != null);
            return master.Score > 0;
        }, 30);
        Assert.True(barShown);
        Assert.Contains("Hitted the enemy", Play.Output.ToString());
        // The first kill gives 20 score and 10 coins at this difficulty, taking coins from 200 to
        // 210.
        Assert.Equal((20, 210), (master.Score, master.Coins));
    }

    [Fact]
    public void AGoldMinePaysEachSecondAndItsUpgradeRaisesThePay()
    {
        Play.Map();
        GameMaster master = Play.Get<GameMaster>("_GameMaster");
        Tile tile = Play.Build(3);
        int coins = master.Coins;
        Play.Run("wait 1.5");
        // Exactly one 20-coin payment falls within the 1.5 seconds.
        Assert.Equal(coins + 20, master.Coins);
        Play.Click(tile, 0);
        Play.Run("call TowerGUI Upgrade");
        // One upgrade makes the mine enhanced and doubles its shown pay to 40, which the next
        // second pays.
        Assert.Equal("40", Play.Text("tbxGoldPerSec"));
        Assert.True(((GoldMine)GameObject.FindGameObjectsWithTag("Tower").Single().GetComponentInChildren<TowerBehaviour>().Tower).IsEnhanced);
        coins = master.Coins;
        Play.Run("wait 1");
        Assert.Equal(coins + 40, master.Coins);
    }

    [Fact]
    public void TheHighlightFollowsThePointerAndShowsATowersRange()
    {
        Play.Map();
        Tile tower = Play.Build(0);
        GameObject highlight = Play.Get<TileMapMouse>("TileMap").highlightTile;
        TowerRangeHighlighter range = Play.Get<TowerRangeHighlighter>("TowerRangeHighlighter");
        SpriteRenderer square = range.GetComponent<SpriteRenderer>();
        Play.Point(tower);
        // The highlight sits on the tile's corner, while the range square is centred half a tile
        // in on each axis.
        Assert.Equal(new Vector3(tower.Position.x, -tower.Position.y, 0), highlight.transform.position);
        Assert.Equal((true, 150), (square.enabled, square.sprite.texture.width));
        Assert.Equal(new Vector3(tower.Position.x + 0.5f, -tower.Position.y - 0.5f, 0), range.transform.position);

        Tile free = Play.FreeTilesBesidePath().First();
        Play.Point(free);
        Assert.Equal(new Vector3(free.Position.x, -free.Position.y, 0), highlight.transform.position);
        Assert.False(square.enabled);
        Texture2D shown = square.sprite.texture;
        Play.Point(tower);
        // Leaving the tower hides the square. Pointing back shows it again with a new texture, and
        // the old one compares equal to null.
        Assert.True(square.enabled && shown == null);
        Play.Run("mouse -3 3");
        // A pointer off the map at (-3, 3) hides the highlight.
        Assert.False(highlight.activeSelf);
    }

    [Fact]
    public void PStopsTimeAndResumesAtTheSpeedSlidersValue()
    {
        Play.Map();
        Play.Run("slide sldGameSpeed 2");
        // The slide command's frame lets the time scale and the label follow the slider to 2.
        Assert.Equal((2f, "2x"), (Time.timeScale, Play.Text("tbxGameSpeed")));
        Canvas pause = Play.Get<Canvas>("Pause");
        Transform enemy = GameObject.FindGameObjectsWithTag("Enemy").Single().transform;
        Play.Run("key P");
        Vector3 at = enemy.position;
        Play.Run("wait 1");
        // While paused, the time scale is 0 and the enemy stays where it was through a second of
        // frames.
        Assert.Equal((true, 0f, at), (pause.enabled, Time.timeScale, enemy.position));
        Play.Run("key P");
        // Unpausing restores the slider's 2, not 1.
        Assert.Equal((false, 2f), (pause.enabled, Time.timeScale));
    }

    [Fact]
    public void TheGameEndsLostOrWonWithTheScoreThenGoesBackToTheMenuOrQuits()
    {
        Play.Map();
        // At 1 health, the first enemy to reach the core ends the game.
        Play.Get<GameMaster>("_GameMaster").Health = 1;
        Play.Until(() => Play.Get<Canvas>("EndGame").enabled, 15);
        Assert.Contains("lost", Play.Text("tbxHeader"));
        Assert.Equal(("0", 0f), (Play.Text("tbxScore"), Time.timeScale));
        // MainMenu puts the time scale back to 1 and loads the Menu.
        Play.Run("call EndGame MainMenu");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("Menu"));

        int spawned = Spawned();
        Play.Run("call Menu StartGame");
        Play.Until(() => Play.Get<Canvas>("EndGame").enabled, 45);
        Assert.Contains("won", Play.Text("tbxHeader"));
        // The won game spawns exactly its first wave's size, and no kill raises the score.
        Assert.Equal(("0", spawned + Play.Get<SpawnerBehaviour>("Spawner").Waves[0].Size), (Play.Text("tbxScore"), Spawned()));
        Play.Run("call EndGame Quit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void InspectorButtonsRebuildTheMapAndFitSpritesToTheTile()
    {
        Play.Map();
        Play.Build(0);
        TileMapGraphics graphics = Play.Get<TileMapGraphics>("TileMap");
        graphics.tileSize = 0.5f;
        Play.Run("inspect Tower Re-Scale & Re-Position", "inspect CoinAnimation(Clone) Re-Scale");
        Transform tower = GameObject.Find("Tower").transform;
        // At tile size 0.5 the Tower child is 0.25 in from the corner, the centre of a half-size
        // tile, and keeps scale 1.
        Assert.Equal((new Vector3(0.25f, -0.25f, 0), new Vector3(1, 1, 1)), (tower.localPosition, tower.localScale));
        Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("CoinAnimation(Clone)").transform.localScale);

        TileMapData before = graphics.Map;
        Play.Run("inspect TileMap Regenerate");
        Assert.NotSame(before, graphics.Map);
        // Twenty tiles of 0.5 end the rebuilt mesh at x = 10.
        Assert.Equal(10, graphics.GetComponent<MeshFilter>().mesh.vertices.Max(v => v.x));
        Assert.Equal(new Vector3(1, 1, 1), Play.Any("HighlightTile").transform.localScale);
        // Each waypoint's square lands on its tile's pixels.
        Texture2D texture = graphics.GetComponent<MeshRenderer>().sharedMaterials[0].mainTexture;
        // Waypoint positions are in world units, so they are doubled to get the tile index. For
        // example, (1.5, -2.5) is checked at pixel (175, 275).
        Assert.All(graphics.Map.WaypointPositions, w => Assert.Equal(Color.blue, texture.GetPixels((int)(w.x * 2) * 50 + 25, (int)(-w.y * 2) * 50 + 25, 1, 1)[0]));
    }

    [Fact]
    public void EventManagerCallsEachListenerUntilItStops()
    {
        Play.Menu();
        new GameObject("EventManager").AddComponent<EventManager>();
        int heard = 0, alsoHeard = 0;
        UnityAction listener = () => heard++;
        EventManager.StartListening("WaveEnded", listener);
        EventManager.StartListening("WaveEnded", () => alsoHeard++);
        EventManager.TriggerEvent("WaveEnded");
        EventManager.TriggerEvent("Unheard");
        EventManager.StopListening("WaveEnded", listener);
        // The unheard event has no effect. After StopListening only the second listener hears the
        // repeat, so the counts are 1 and 2.
        EventManager.TriggerEvent("WaveEnded");
        Assert.Equal((1, 2), (heard, alsoHeard));
    }

    [Fact]
    public void SmallPartsMoveDeleteAndSortTheirObjects()
    {
        Play.Map();
        Transform preview = new GameObject("Preview").AddComponent<PreviewScript>().transform;
        Play.Run("wait 1");
        // In one second the preview object moves one unit along x.
        Assert.Equal(1f, preview.position.x, 3);

        GameObject effect = UnityEngine.Object.Instantiate(Play.Get<TileMapGraphics>("TileMap").CoinAnimation);
        effect.GetComponent<EffectsCycle>().DeleteObject();
        Play.Run("wait 0.02");
        // The deleted effect is gone after one frame.
        Assert.True(effect == null);

        SpriteRenderer core = GameObject.Find("Core(Clone)").GetComponent<SpriteRenderer>();
        Assert.Equal(("Core", 1), (core.sortingLayerName, core.sortingOrder));
        Play.Build(3);
        ParticleSystemLayer layer = GameObject.Find("Particles").GetComponent<ParticleSystemLayer>();
        // The gold mine's Particles child copies its layer and order onto its Renderer.
        Assert.Equal(("Effects", layer.SortingOrder), (layer.GetComponent<Renderer>().sortingLayerName, layer.GetComponent<Renderer>().sortingOrder));
    }
}
