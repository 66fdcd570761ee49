// Stand-in for Unity's editor, which cannot run here: a custom inspector draws nothing, and its
// GUILayout.Button is true while the host presses the button with that text (Host.Inspect).
using System;

namespace UnityEditor
{
    public class Editor
    {
        public UnityEngine.Object target { get; internal set; }

        public virtual void OnInspectorGUI()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CustomEditor : Attribute
    {
        internal readonly Type inspectedType;

        public CustomEditor(Type inspectedType) => this.inspectedType = inspectedType;
    }
}

namespace UnityEngine
{
    public static class GUILayout
    {
        public static bool Button(string text) => text == Host.button;
    }
}
