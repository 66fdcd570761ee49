/*
 * Draws the default SpriteSettings inspector and adds a button that calls SetUp on the inspected
 * component.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(SpriteSettings))]
public class SpriteSettingsInspector : Editor {
    public override void OnInspectorGUI() {
		base.OnInspectorGUI();

		// Button returns true only on the GUI pass that handles the click, so each press runs
		// SetUp once.
		if(GUILayout.Button("Re-Scale")) {
            SpriteSettings settings = (SpriteSettings)target; 
            settings.SetUp();
        }
    }
}
