// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout, GUILayoutOption). Nothing is drawn; a button
// reads as pressed only during the OnGUI pass that the host's EngineLoop.ClickGUI(label) runs for its label.
namespace UnityEngine
{
    public class GUI
    {
        public static Color color { get; set; } = Color.white;

        internal static string pressed;

        public static bool Button(Rect position, string text) => text != null && text == pressed;
    }

    public class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
    }

    public sealed class GUILayoutOption
    {
        GUILayoutOption() { }
    }
}
