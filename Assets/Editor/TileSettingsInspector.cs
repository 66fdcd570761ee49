/*
 * Draws the default TileSettings inspector and adds a button that calls SetUp on the inspected
 * component.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(TileSettings))]
public class TileSettingsInspector : Editor {
    public override void OnInspectorGUI() {
        base.OnInspectorGUI();

        if(GUILayout.Button("Re-Scale & Re-Position")) {
            // The CustomEditor attribute binds this editor to TileSettings, so casting target
            // cannot fail here.
            TileSettings settings = (TileSettings)target; 
            settings.SetUp();
        }
    }
}
