using UnityEngine;

//Class that is being used to set the properties of the animation sprites
public class SpriteSettings : MonoBehaviour {

    private TileMapGraphics tgMap;

    void Start()
    {
        // Looks up the map by object name, so a scene object called "TileMap" must exist.
        tgMap = GameObject.Find("TileMap").GetComponent<TileMapGraphics>();
        SetUp();
    }
	
    /// <summary>
    /// This can be called before Start, because it fetches the map itself if none is cached yet.
    /// </summary>
    public void SetUp()
    {
        //If tilemap graphics is null, refetch it
        if (tgMap == null)
        {
            tgMap = GameObject.Find("TileMap").GetComponent<TileMapGraphics>();
        }
        // The sprite size follows the tile size, so changing tileSize resizes every animation.
        transform.localScale = new Vector3(tgMap.tileSize * 2, tgMap.tileSize * 2, 1f);
    }
}
