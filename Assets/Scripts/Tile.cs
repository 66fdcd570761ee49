/*
 * Defines the tile kinds and a map tile whose Type setter also decides whether it can be built on:
 * Empty, GoldVein and Ruins allow building, while Path, Tree and Obstacle do not.
 */
using UnityEngine;

public class eTileType
{
    /// <summary>
    /// TileMapGraphics.BuildTexture uses these numeric values as indices into the chopped texture
    /// atlas, so the order sets which atlas cell each kind shows.
    /// </summary>
    public enum Texture
    {
        Empty = 0
            ,
        Path = 1
            ,
        Obstacle = 2
            ,
        GoldVein = 3
            ,
        Tree = 4
            ,
        Ruins = 5
    }
}
public class Tile
{
    private bool canBuildOn;
    private eTileType.Texture type;

    public Tile(Vector2 position)
    {
        Position = position;
        // Assigned through the property so canBuildOn is set too; writing the field directly would
        // leave canBuildOn false.
        Type = eTileType.Texture.Empty;
        IsOccupied = false;
    }

    public Tile(Vector2 position, eTileType.Texture tileType)
    {
        Position = position;
        Type = tileType;
        IsOccupied = false;
    }

    public Vector2 Position { get; private set; }
    public bool CanBuildOn { get { return canBuildOn; } }
    /// <summary>
    /// Nothing in Tile sets IsOccupied after construction, and it has no link to CanBuildOn.
    /// </summary>
    public bool IsOccupied { get; set; }

    public eTileType.Texture Type {
        get { return type; }
        set {
            type = value;

            // A value not listed here would leave canBuildOn at its previous value.
            switch (type) {
                case eTileType.Texture.Empty:
                    canBuildOn = true;
                    break;
                case eTileType.Texture.Tree:
                    canBuildOn = false;
                    break;
                case eTileType.Texture.GoldVein:
                    canBuildOn = true;
                    break;
                case eTileType.Texture.Path:
                    canBuildOn = false;
                    break;
                case eTileType.Texture.Obstacle:
                    canBuildOn = false;
                    break;
                case eTileType.Texture.Ruins:
                    canBuildOn = true;
                    break;
            }
        }
    }
}
