using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(TileMapGraphics))]
public class TGMapInspector : Editor {
    public override void OnInspectorGUI() {
		base.OnInspectorGUI();

		if(GUILayout.Button("Regenerate")) {
            TileMapGraphics map = (TileMapGraphics)target; 
            // The mesh is rebuilt before the highlight tile, so that tile is resized against the
            // new map.
            map.BuildMesh();

			// Update the highlight tile to be the right size
			TileSettings settings = GameObject.Find("HighlightTile").GetComponent<TileSettings>();
			settings.SetUp();

        }
    }
}
