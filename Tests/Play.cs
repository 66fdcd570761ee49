using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene is one for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the Player does: its scenes, its frames and its commands, with Random seeded.
internal static class Play
{
    // What the game printed since the last Menu: Debug.Log lines and the scripts' exceptions.
    public static StringWriter Output { get; private set; }

    // A new Player run's Menu. The settings kept from an earlier run go first.
    public static void Menu(int seed = 1)
    {
        Output = new StringWriter();
        Console.SetOut(Output);
        for (GameObject kept; (kept = GameObject.Find("_GameInfo")) != null;)
        {
            UnityEngine.Object.DestroyImmediate(kept);
        }
        Time.timeScale = 1;
        UnityEngine.Random.InitState(seed);
        Program.Start();
    }

    public static void Map(int coins = 1000, int waves = 1)
    {
        Menu();
        Run("call Menu SetWavesCount " + waves, "call Menu SetCoins " + coins, "call Menu StartGame");
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static string Text(string name) => Get<Text>(name).text;

    public static TileMapData Tiles => Get<TileMapGraphics>("TileMap").Map;

    // Active or not.
    public static GameObject Any(string name) => Host.objects.First(go => go.name == name);

    // Free buildable tiles beside the path, in the order the enemies pass them.
    public static List<Tile> FreeTilesBesidePath()
    {
        List<Tile> path = Tiles.GetTiles(eTileType.Texture.Path);
        return Enumerable.Range(0, 20 * 10).Select(i => Tiles.GetTile(i % 20, i / 20))
            .Where(t => t.CanBuildOn && !t.IsOccupied && path.Exists(p => Math.Abs(p.Position.x - t.Position.x) + Math.Abs(p.Position.y - t.Position.y) == 1))
            .OrderBy(t => t.Position.x).ToList();
    }

    public static void Point(Tile tile) => Run(FormattableString.Invariant($"mouse {tile.Position.x + 0.5f} {-tile.Position.y - 0.5f}"));

    public static void Click(Tile tile, int button)
    {
        Point(tile);
        Run("click " + button);
    }

    // Builds on the given tile, or on the last free one beside the path, far from the enemies' start.
    public static Tile Build(int towerType, Tile tile = null)
    {
        tile = tile ?? FreeTilesBesidePath().Last();
        Click(tile, 1);
        Run("call BuildGUI Build " + towerType);
        return tile;
    }

    // Lets time pass in steps of 0.1 s until the condition holds, for at most the given seconds.
    public static void Until(Func<bool> condition, float seconds)
    {
        for (float waited = 0; waited < seconds && !condition(); waited += 0.1f)
        {
            Run("wait 0.1");
        }
    }
}
