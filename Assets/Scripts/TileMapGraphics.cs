/*
 * Makes the generated map visible. Start calls BuildMesh, which creates TileMapData and with it
 * the tiles, path and waypoints. It then builds a grid mesh shared with the collider and calls
 * BuildTexture. BuildTexture paints one atlas cell per tile, draws the path overlay, assigns the
 * texture and spawns coins on gold veins. Only after all that does Start ask GameMaster to
 * GenerateCore. BuildTexture, BuildPath and SpawnCoins all need Map to exist first.
 */
using System.Linq;
using UnityEngine;

[RequireComponent (typeof (MeshFilter))]
[RequireComponent (typeof (MeshCollider))]
[RequireComponent (typeof (MeshRenderer))]
public class TileMapGraphics : MonoBehaviour
{
	public GameObject CoinAnimation; 

    public int sizeX = 100;
    public int sizeY = 50;
    public float tileSize = 1;

    public Texture2D terrainTiles;
    public int tileResolution = 50;

    public TileMapData Map { get; private set; }

    void Start()
    {
        Debug.Log("Building Mesh...");
        BuildMesh();

        Debug.Log("Generating Core...");
        GameObject.Find("_GameMaster").GetComponent<GameMaster>().GenerateCore();
    }

    /// <summary>
    /// Splits the atlas into square cells of tileResolution pixels, indexed y * numTilesPerRow + x
    /// from the bottom-left origin that GetPixels uses. A 300x100 atlas at 50 gives 12 cells, and
    /// it needs at least six for Ruins = 5. Reversing each row-major pixel array rotates its cell
    /// by 180 degrees.
    /// </summary>
    Color[][] ChopUpTiles()
    {
        int numTilesPerRow = terrainTiles.width / tileResolution;
        int numRows = terrainTiles.height / tileResolution;

        Color[][] tiles = new Color[numTilesPerRow * numRows][];

        for(int y = 0; y < numRows; y++)
        {
            for(int x = 0; x < numTilesPerRow; x++)
            {
                tiles[y * numTilesPerRow + x] = terrainTiles.GetPixels(x * tileResolution, y * tileResolution, tileResolution, tileResolution);
            }
        }

        for(int i = 0; i < tiles.Length; i++)
        {
            tiles[i] = tiles[i].Reverse().ToArray();
        }

        return tiles;
    }

    void BuildTexture() {
        // With the defaults this is 100 * 50 by 50 * 50, a 5000x2500 texture.
        int textureWidth = sizeX * tileResolution;
        int textureHeight = sizeY * tileResolution;

        Texture2D texture = new Texture2D(textureWidth, textureHeight);
        Color[][] tiles = ChopUpTiles();

        for (int y = 0; y < sizeY; ++y)
        {
            for (int x = 0; x < sizeX; ++x)
            {
                // Map row y goes to texture row y. The mesh gives the downward vertex row y the v
                // coordinate y / sizeY, so texture rows line up with map rows.
                Color[] pixels = tiles[(int)Map.GetTile(x, y).Type];
                texture.SetPixels(x * tileResolution, y * tileResolution, tileResolution, tileResolution, pixels);
            }
        }

        Debug.Log("Building Path...");
        BuildPath(texture);

        // Point filtering keeps the tile edges sharp; Apply uploads the pixels set above.
        texture.filterMode = FilterMode.Point;
        texture.wrapMode = TextureWrapMode.Clamp;
        texture.Apply();

        MeshRenderer mr = GetComponent<MeshRenderer> ();
        // Sets the texture on the first shared material, so every renderer that uses that material
        // shows it.
        mr.sharedMaterials[0].mainTexture = texture;
	
		SpawnCoins ();

        Debug.Log("Done Textures!");
    }

    /// <summary>
    /// Draws a 16x16 blue square on each waypoint and 8-pixel-wide cyan bars between consecutive
    /// ones. The tile index is world position / tileSize, rounded, with y negated.
    /// </summary>
    void BuildPath(Texture2D texture)
    {
        // The square keeps its own array, because the bars below replace pixels.
        Color[] square = new Color[16 * 16];
        Color[] pixels;

        for(int c = 0; c < 16 * 16; ++c)
        {
            square[c] = Color.blue;
        }

        for(int p = 0; p < Map.WaypointPositions.Count; p++)
        {
            // With tileSize 1 and tileResolution 50, waypoint (3, -2) gives x = 150 + 25 - 8 = 167
            // and y = 100 + 25 - 8 = 117, so the square centres on pixel (175, 125), the middle of
            // tile (3, 2).
            texture.SetPixels(Mathf.RoundToInt(Map.WaypointPositions[p].x / tileSize) * tileResolution + tileResolution / 2 - 8, -Mathf.RoundToInt(Map.WaypointPositions[p].y / tileSize) * tileResolution + tileResolution / 2 - 8, 16, 16, square);

            if(p <= Map.WaypointPositions.Count - 2)
            {
                // The next waypoint lies in a higher row. For rows 2 to 5, d = 3 * 50 = 150 and
                // the bar starts 8 pixels past the current square's centre.
                if(Map.WaypointPositions[p].y > Map.WaypointPositions[p + 1].y)
                {
                    int d = -(Mathf.RoundToInt(Map.WaypointPositions[p + 1].y / tileSize) - Mathf.RoundToInt(Map.WaypointPositions[p].y / tileSize)) * tileResolution;
                    // SetPixels needs an array of width * height entries, 8 * d here.
                    pixels = new Color[8 * d];

                    for (int c = 0; c < 8 * d; c++)
                    {
                        pixels[c] = Color.cyan;
                    }

                    texture.SetPixels(Mathf.RoundToInt(Map.WaypointPositions[p].x / tileSize) * tileResolution + tileResolution / 2 - 4, -Mathf.RoundToInt(Map.WaypointPositions[p].y / tileSize) * tileResolution + tileResolution / 2 + 8, 8, d, pixels);
                }

                // The next waypoint lies in a lower row, so the bar is drawn from the next
                // waypoint's square instead, d - 16 pixels tall.
                if(Map.WaypointPositions[p].y < Map.WaypointPositions[p + 1].y)
                {
                    int d = -(Mathf.RoundToInt(Map.WaypointPositions[p].y / tileSize) - Mathf.RoundToInt(Map.WaypointPositions[p + 1].y / tileSize)) * tileResolution;
                    pixels = new Color[8 * d];

                    for (int c = 0; c < 8 * d; c++)
                    {
                        pixels[c] = Color.cyan;
                    }

                    texture.SetPixels(Mathf.RoundToInt(Map.WaypointPositions[p + 1].x / tileSize) * tileResolution + tileResolution / 2 - 4, -Mathf.RoundToInt(Map.WaypointPositions[p + 1].y / tileSize) * tileResolution + tileResolution / 2 + 8, 8, d - 16, pixels);
                }

                // Only rightward bars are drawn; GeneratePath never moves left.
                if(Map.WaypointPositions[p].x < Map.WaypointPositions[p + 1].x)
                {
                    int d = -(Mathf.RoundToInt(Map.WaypointPositions[p].x / tileSize) - Mathf.RoundToInt(Map.WaypointPositions[p + 1].x / tileSize)) * tileResolution;
                    pixels = new Color[8 * d];

                    for (int c = 0; c < 8 * d; c++)
                    {
                        pixels[c] = Color.cyan;
                    }

                    texture.SetPixels(Mathf.RoundToInt(Map.WaypointPositions[p].x / tileSize) * tileResolution + tileResolution / 2 + 8, -Mathf.RoundToInt(Map.WaypointPositions[p].y / tileSize) * tileResolution + tileResolution / 2 - 4, d, 8, pixels);
                }
            }
        }

        Debug.Log("Done Path!");
    }

    /// <summary>
    /// For sizeX 100 and sizeY 50 this makes 101 * 51 = 5151 vertices and 10000 triangles. Map is
    /// created first, because BuildTexture at the end reads it.
    /// </summary>
    public void BuildMesh()
    {
        Map = new TileMapData(sizeX, sizeY);

        int numTiles = sizeX * sizeY;
        int numTriangles = numTiles * 2;

        int vertSizeX = sizeX + 1;
        int vertSizeY = sizeY + 1;
        int numVerts = vertSizeX * vertSizeY;

        Vector3[] vertices = new Vector3[numVerts];
        Vector3[] normals = new Vector3[numVerts];
        Vector2[] uv = new Vector2[numVerts];

        int[] triangles = new int[numTriangles * 3];

        for (int y = 0; y < vertSizeY; ++y)
        {
            for(int x = 0; x < vertSizeX; ++x)
            {
                // Vertex rows run downward, matching the negated y used for waypoints and coins.
                vertices[y * vertSizeX + x] = new Vector3(x * tileSize, -y * tileSize, 0);
                normals[y * vertSizeX + x] = Vector3.up;
                uv[y * vertSizeX + x] = new Vector2((float)x / sizeX, (float)y / sizeY);
            }
        }

        for(int y = 0; y < sizeY; ++y)
        {
            for(int x = 0; x < sizeX; ++x)
            {
                int squareIndex = y * sizeX + x;
                int triOffset = squareIndex * 6;

                // Each quad becomes two triangles: top-left, bottom-right, bottom-left, then
                // top-left, top-right, bottom-right, where bottom means the next row down.
                triangles[triOffset] = y * vertSizeX + x;
                triangles[triOffset + 1] = y * vertSizeX + x + vertSizeX + 1;
                triangles[triOffset + 2] = y * vertSizeX + x + vertSizeX;

                triangles[triOffset + 3] = y * vertSizeX + x;
                triangles[triOffset + 4] = y * vertSizeX + x + 1;
                triangles[triOffset + 5] = y * vertSizeX + x + vertSizeX + 1;
            }
        }

        Mesh mesh = new Mesh();

        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.normals = normals;
        mesh.uv = uv;

        MeshFilter mf = GetComponent<MeshFilter>();
        MeshCollider mc = GetComponent<MeshCollider>();

        mf.mesh = mesh;
        // The collider gets the same mesh, so its shape matches the rendered grid.
        mc.sharedMesh = mesh;

        Debug.Log("Done Mesh!");
        Debug.Log("Building Textures...");
        BuildTexture();
    }
		
	/// <summary>
	/// Spawns the coin prefab at the world centre of each gold vein tile, with the same offset used
	/// for the spawner and waypoints.
	/// </summary>
	public void SpawnCoins() {
		Debug.Log ("Spawning Coins");
		foreach (Tile t in Map.GetTiles(eTileType.Texture.GoldVein)) {
			Instantiate(CoinAnimation, new Vector3(t.Position.x * Map.TileSize + Map.TileSize / 2, -t.Position.y * Map.TileSize - Map.TileSize / 2, 0), Quaternion.identity);
		}
	}
}
