// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout, GUILayoutOption). Nothing is drawn, so no
// button is ever pressed.
namespace UnityEngine
{
    public class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static bool Button(Rect position, string text) => false;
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
