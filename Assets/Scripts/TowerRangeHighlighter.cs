using UnityEngine;

/// <summary>
/// Class used for visualizing the range on the arbitrary tower
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class TowerRangeHighlighter : MonoBehaviour
{

    /// <summary>
    /// Transform component for the highlighter that will be used
    /// </summary>
    private Transform tra;

    /// <summary>
    /// Reference to the Tilemap graphics
    /// </summary>
    private TileMapGraphics tgMap;

    /// <summary>
    /// Reference for the main sprite that will serve as the backbone for the individual tile
    /// </summary>
    public Sprite HighlightSprite;

    /// <summary>
    /// Reference for the texture that will hold the range highlighter texture
    /// </summary>
    private Texture2D texture;

    /// <summary>
    /// Refernce to the sprite renderer so that we don't have to get it everytime when we set highlight
    /// </summary>
    private SpriteRenderer spriteRenderer;

    /// <summary>
    /// Function called before the first frame update
    /// </summary>
    void Start()
    {
        //Get the reference for the sprite renderer so that we don't have to call it 
        spriteRenderer = GetComponent<SpriteRenderer>();

        //Get the reference for the tilemap graphics so that we can fetch the tile size and resolution
        tgMap = GameObject.Find("TileMap").GetComponent<TileMapGraphics>();

        //Get the transform of this component and store it in memory so we don't have to request it every frame refresh
        tra = transform;
    }

    /// <summary>
    /// Sets the hover range texture to the actual coordinates that we're hovering others
    /// </summary>
    /// <param name="range">Range of way how far will our range highlighted go</param>
    public void SetHighlighter(float range, Vector2 position)
    {
        //Release the previous square's sprite and texture before they are replaced
        if (texture != null)
        {
            Destroy(spriteRenderer.sprite);
            Destroy(texture);
        }

        //Cast the texture size to it's integer values
        texture = new Texture2D((int)(tgMap.tileResolution * ((range * 2) + 1)), (int)(tgMap.tileResolution * ((range * 2) + 1)));

        //Since we're creating texture in the square layout, we need to set it's scale and adjust accordingly
        //if the result is something else than the full number, we'll reduce it to make it look better
        float scale = (range * 2 + 1) - (int)(range * 2 + 1);

        //Go through all the values individually. Set the exact (or closest) values to HighlightSprite  pixels on top of the
        //plain screen Texture2D. Write it as follow:
        //function SetPixels(x, y, width, height, GetPixels(from what point to start, ))
        for (int j = 0; j < (int)(range * 2 + 1); j++)
        {    
            //Copy the right most incomplete column
            if (scale != 0f)
            {
                // Fills the partial column to the right of the whole tiles in row j, using only
                // the left fraction of the source sprite.
                texture.SetPixels((HighlightSprite.texture.width * (int)(range * 2 + 1)), (HighlightSprite.texture.height * j), (int)(HighlightSprite.texture.width * scale), HighlightSprite.texture.height, HighlightSprite.texture.GetPixels(0, 0, (int)(HighlightSprite.texture.width * scale), HighlightSprite.texture.height));
            }
            
            // A highlight tile is stamped per grid cell, so the cell pixel size assumes
            // HighlightSprite's texture matches tileResolution.
            for (int i = 0; i < (int)(range * 2 + 1); i++)
            {
                //Copy the previuos set of tiles, not including the incomplete tiles at the right most wing
                texture.SetPixels(HighlightSprite.texture.width * i, HighlightSprite.texture.height * j, HighlightSprite.texture.width, HighlightSprite.texture.height, HighlightSprite.texture.GetPixels());
                //Copy the incomplete row without the right most edge
                if (scale != 0f)
                {
                    // Fills the partial row above the whole tiles, using only the bottom fraction
                    // of the source sprite.
                    texture.SetPixels((HighlightSprite.texture.width * i), (HighlightSprite.texture.height * (int)(range * 2 + 1)), HighlightSprite.texture.width, (int)(HighlightSprite.texture.height * scale), HighlightSprite.texture.GetPixels(0, 0, HighlightSprite.texture.width, (int)(HighlightSprite.texture.height * scale)));
                }
            }
        }

        //Copy the corner incomplete texture
        if (scale != 0f)
        {
            // Fills the single corner cell where the partial row and the partial column meet.
            texture.SetPixels((HighlightSprite.texture.width * (int)(range * 2 + 1)), (HighlightSprite.texture.height * (int)(range * 2 + 1)), (int)(HighlightSprite.texture.width * scale), (int)(HighlightSprite.texture.height * scale), HighlightSprite.texture.GetPixels(0, 0, (int)(HighlightSprite.texture.width * scale), (int)(HighlightSprite.texture.height * scale)));
        }

        // Apply uploads the pixels to the GPU, and SetPixels has no visible effect without it.
        texture.Apply();

        // A centre pivot places the square's middle on the given position, so the range reaches
        // equally in every direction.
        spriteRenderer.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        // The texture and sprite are rebuilt on every call, and the old ones released. The side
        // spans 2*range+1 tiles; for example, range 1.25 gives 3.5 tiles, so 3 whole tiles plus a
        // half column and half row, with scale 0.5.
        tra.position = new Vector3(position.x, position.y);
        spriteRenderer.enabled = true;
        Debug.Log("New hover range texture was set");
    }

    /// <summary>
    /// Disables the hover range highlighter
    /// </summary>
    public void DisableHighlighter()
    {
        // This only hides the renderer, so the last texture stays assigned until SetHighlighter
        // runs again.
        spriteRenderer.enabled = false;
    }

    /// <summary>
    /// Returns if the highlighter is enabled or not
    /// </summary>
    public bool HighlighterEnabled()
    {
        // Reflects the renderer state, so the result is true only after SetHighlighter and before
        // DisableHighlighter.
        return spriteRenderer.enabled;
    }
}
