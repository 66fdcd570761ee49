/*
 * Builds the logical tile grid and the enemy path. The constructor reads the tile size from the
 * TileMapGraphics on "TileMap" and the spawner from "Spawner" before generating, since
 * GeneratePath uses both. GenerateTiles fills sizeX * sizeY random tiles in row order.
 * GeneratePath then carves a left-to-right path, records turn points in WaypointPositions in world
 * units with y negated, and moves the spawner to the start. Last, MakeWaypoints replaces the
 * "Waypoint" GameObjects. Tile lookups are linear searches by Position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TileMapData
{
    public TileMapData(int sizeX, int sizeY)
    {
        tiles = new List<Tile>();
        WaypointPositions = new List<Vector2>();

        this.sizeX = sizeX;
        this.sizeY = sizeY;

		// Must come before GeneratePath, because every waypoint coordinate and the spawner
		// position are multiplied by TileSize.
		TileSize = GameObject.Find("TileMap").GetComponent<TileMapGraphics>().tileSize;
        spawner = GameObject.Find("Spawner").GetComponent<SpawnerBehaviour>();

        Debug.Log("Generating Tiles...");
        GenerateTiles();

        Debug.Log("Generating Path...");
        GeneratePath();
    }

    public List<Vector2> WaypointPositions { get; private set; }
    public float TileSize { get; private set; }

    /// <summary>
    /// Linear search over all tiles; returns null for coordinates outside the grid.
    /// </summary>
    public Tile GetTile(int x, int y) {
        return tiles.Find(t => t.Position == new Vector2(x, y));
    }

    public List<Tile> GetTiles(eTileType.Texture type) {
        return tiles.FindAll(x => x.Type == type);
    }

    public Tile FindTile(Predicate<Tile> match) {
        return tiles.Find(match);
    }

    private List<Tile> tiles;
    private int sizeX;
    private int sizeY;
    private SpawnerBehaviour spawner;

    private void GenerateTiles()
    {
        for(int y = 0; y < sizeY; ++y)
        {
            for (int x = 0; x < sizeX; ++x)
            {
                // Range with int bounds excludes the maximum, so roll is 0–100. Later checks
                // overwrite earlier ones: 91–95 Tree, 96–97 Obstacle, 98–99 Ruins, 100 GoldVein,
                // and the rest stay Empty.
                int roll = UnityEngine.Random.Range(0, 101);
                Tile tile = new Tile(new Vector2(x, y), eTileType.Texture.Empty);

                if (roll > 90)
                {
                    tile.Type = eTileType.Texture.Tree;
                }
                if (roll > 95)
                {
                    tile.Type = eTileType.Texture.Obstacle;
                }
                if (roll > 97)
                {
                    tile.Type = eTileType.Texture.Ruins;
                }
                if (roll > 99)
                {
                    tile.Type = eTileType.Texture.GoldVein;
                }

                tiles.Add(tile);
            }
        }
    }

    /// <summary>
    /// Walks from column 0 at a random row until it reaches the last column. lastDir is 0 while
    /// moving right, 1 while moving to higher rows and -1 while moving to lower rows. Each step has
    /// a 1 in 4 chance of going right; otherwise it goes vertical. A waypoint is added where a
    /// vertical run starts and where it ends.
    /// </summary>
    private void GeneratePath()
    {
        int startingPoint = UnityEngine.Random.Range(0, sizeY);
        int currentX = 0;
        int lastDir = 0;
        int currentY = startingPoint;

        Tile t = tiles.Find(x => x.Position == new Vector2(0, startingPoint));
        t.Type = eTileType.Texture.Path;

        // Rows go downward in world space, as in BuildMesh where vertex row y sits at -y *
        // tileSize, hence the negated y.
        WaypointPositions.Add(new Vector2(0, -startingPoint * TileSize));

        // Puts the spawner at the centre of the start tile: half a tile right and half a tile down
        // from its corner.
        spawner.transform.position = new Vector3(TileSize / 2, -startingPoint * TileSize - TileSize / 2, 0);

        while (currentX < sizeX - 1)
        {
            if (UnityEngine.Random.Range(0, 4) == 1)
            {
                currentX++;

                // Leaving a vertical run, this marks the tile to the right and records the corner
                // at the previous column. It then steps right once more when there is room, so
                // each horizontal stretch after a turn is at least two tiles.
                if (lastDir != 0)
                {
                    Tile tile = tiles.Find(x => x.Position == new Vector2(currentX, currentY));
                    tile.Type = eTileType.Texture.Path;

                    WaypointPositions.Add(new Vector2((currentX - 1) * TileSize, -currentY * TileSize));

                    if (currentX < sizeX - 1)
                    {
                        currentX++;
                    }
                }

                lastDir = 0;
            }
            else
            {
                // If a run reaches the top or bottom edge, currentY stays put, and the walker
                // waits there until a right step comes.
                switch (lastDir)
                {
                    case 1:
                        {
                            if (currentY < sizeY - 1)
                            {
                                currentY++;
                                lastDir = 1;
                            }
                        }
                        break;
                    case -1:
                        {
                            if (currentY > 0)
                            {
                                currentY--;
                                lastDir = -1;
                            }
                        }
                        break;
                    // Starting a vertical run from horizontal picks a random direction and takes
                    // the other one at an edge. The waypoint is the tile it leaves, e.g. moving
                    // from row 4 to row 5 records row 4.
                    case 0:
                        {
                            if (UnityEngine.Random.Range(0, 2) == 1)
                            {
                                if (currentY < sizeY - 1)
                                {
                                    currentY++;
                                    lastDir = 1;

                                    WaypointPositions.Add(new Vector2(currentX * TileSize, -(currentY - 1) * TileSize));
                                }
                                else
                                {
                                    currentY--;
                                    lastDir = -1;

                                    WaypointPositions.Add(new Vector2(currentX * TileSize, -(currentY + 1) * TileSize));
                                }
                            }
                            else
                            {
                                if (currentY > 0)
                                {
                                    currentY--;
                                    lastDir = -1;

                                    WaypointPositions.Add(new Vector2(currentX * TileSize, -(currentY + 1) * TileSize));
                                }
                                else
                                {
                                    currentY++;
                                    lastDir = 1;

                                    WaypointPositions.Add(new Vector2(currentX * TileSize, -(currentY - 1) * TileSize));
                                }
                            }
                        }
                        break;
                }
            }

            // Marks the tile the walker now stands on, which repeats the mark when the walker has
            // not moved.
            tiles.Find(x => x.Position == new Vector2(currentX, currentY)).Type = eTileType.Texture.Path;
        }

        // The loop ends as soon as the walker enters the last column, so the Path tile found there
        // is the end of the route and becomes the closing waypoint.
        Vector2 finalPos = tiles.Find(x => x.Position.x == sizeX - 1 && x.Type == eTileType.Texture.Path).Position;

        WaypointPositions.Add(new Vector2(finalPos.x * TileSize, -finalPos.y * TileSize));

        Debug.Log("Done Generating Path!");
        Debug.Log("Making Waypoints...");
        MakeWaypoints();
    }

    /// <summary>
    /// Destroys any old "Waypoint" objects at once and creates one child of "Waypoints" per
    /// recorded position in list order; WaypointAgent follows the children in that order.
    /// </summary>
    private void MakeWaypoints()
    {
        foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Waypoint"))
        {
            UnityEngine.Object.DestroyImmediate(obj);
        }

        GameObject waypoints = GameObject.Find("Waypoints");

        foreach(Vector2 pos in WaypointPositions)
        {
            GameObject waypoint = new GameObject("Waypoint");
            waypoint.tag = "Waypoint";

            waypoint.transform.parent = waypoints.transform;
            // Shifts the corner position half a tile right and half a tile down to reach the tile
            // centre.
            waypoint.transform.localPosition = new Vector3(pos.x + TileSize / 2, pos.y - TileSize / 2, 0);
        }

        Debug.Log("Done making waypoints!");
    }
}
