using UnityEngine;

//Class that is being used to set the properties of the tile sprites. Only purpose is to make the sprite to fit into the tiles
//grid and have the size of the tile, not the sprite itself.
public class TileSettings : MonoBehaviour {

    private TileMapGraphics tgMap;

    void Start()
    {
        // Needs a scene object named "TileMap" with a TileMapGraphics component.
        tgMap = GameObject.Find("TileMap").GetComponent<TileMapGraphics>();
        SetUp();
    }
	
    public void SetUp()
    {
        //If tilemap graphics is null, refetch it
        if (tgMap == null)
        {
            tgMap = GameObject.Find("TileMap").GetComponent<TileMapGraphics>();
        }
        // Shifts the sprite half a tile right and half a tile down so it sits centred in its grid
        // cell. With a tile size of 1 the offset is (0.5, -0.5).
        transform.localPosition = new Vector3(tgMap.tileSize / 2, -tgMap.tileSize / 2, 0);
        // Uses the same scale rule as SpriteSettings, so tiles and animations stay the same size.
        transform.localScale = new Vector3(tgMap.tileSize*2, tgMap.tileSize*2, 1f);
    }
}
