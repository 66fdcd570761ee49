/*
 * Each frame casts a ray from the mouse through the main camera onto this object's collider, snaps
 * the hit to a tile and moves the highlight there. While the highlight is active, the tile under
 * it goes to the tower GUI on hover and left click, and to the build GUI on right click. Both GUIs
 * are found by name in Awake, and the map graphics are fetched in Start.
 */
using UnityEngine;

[RequireComponent(typeof(TileMapGraphics))]
public class TileMapMouse : MonoBehaviour {

    public GameObject highlightTile;

    private TileMapGraphics tgMap;
    private Vector3 currentTileCoord;
    private Tile tile;
    private TowerGUI towerGUI;
    private BuildGUI buildGUI;

    void Awake()
    {
        this.towerGUI = GameObject.Find("TowerGUI").GetComponent<TowerGUI>();
        this.buildGUI = GameObject.Find("BuildGUI").GetComponent<BuildGUI>();
    }

	// Use this for initialization
	void Start () {
        tgMap = GetComponent<TileMapGraphics>();
	}
	
	// Update is called once per frame
	void Update () {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        //Pomjeranjem misa, radio se pertkivanje TileSelector objekta iznad TileMape
        //Setuje se da prati den po den poziciju misa, i da se vidi highlighted tile
        if (GetComponent<Collider>().Raycast(ray, out hit, Mathf.Infinity))
        {
            // Flooring rounds negative coordinates down, so -0.5 lands in tile -1, not 0.
            int x = Mathf.FloorToInt(hit.point.x / tgMap.tileSize);
            int y = Mathf.FloorToInt(hit.point.y / tgMap.tileSize);

            highlightTile.SetActive(true);
            currentTileCoord.x = x;
            // With tileSize 1, a hit at y -2.5 floors to -3 and is stored as -2.
            currentTileCoord.y = y + 1;
            highlightTile.transform.position = new Vector3(currentTileCoord.x * tgMap.tileSize, currentTileCoord.y * tgMap.tileSize, 0);
        }
        else
        {
            highlightTile.SetActive(false);
        }

        if (highlightTile.activeSelf)
        {
            // The row is negated for the lookup, so a stored y of -2 reads map row 2.
            tile = tgMap.Map.GetTile((int)currentTileCoord.x, (int)-currentTileCoord.y);
            this.towerGUI.OnHover(tile);

            if (Input.GetMouseButtonDown(1))
            {
                this.buildGUI.Show(tile);
            }
            if (Input.GetMouseButtonDown(0))
            {
                towerGUI.OnLeftClick(tile);
            }
        }
	}
}
