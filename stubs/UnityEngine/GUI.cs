// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin) used by the
// developer tools. Nothing is drawn: Engine.RunGUI records the controls in Engine.GuiLines, and
// Engine.PressGuiButton / Engine.SetGuiField feed the next pass.
namespace UnityEngine
{
    public class GUIStyle
    {
        public string name = "";
        public GUIStyle() { }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle box = new GUIStyle { name = "box" };
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle label = new GUIStyle { name = "label" };
        public GUIStyle textField = new GUIStyle { name = "textfield" };
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static GUISkin skin { get; set; } = new GUISkin();
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { Engine.GuiLines.Add("label: " + text); }
        public static void Box(string text, params GUILayoutOption[] options) { Engine.GuiLines.Add("box: " + text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return Engine.GuiButton(text); }
        public static string TextField(string text, params GUILayoutOption[] options) { return Engine.GuiField(text); }
        /// <summary>
        /// Space and the Begin/End layout groups do nothing in this stub; Unity uses them to
        /// arrange the controls.
        /// </summary>
        public static void Space(float pixels) { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        /// <summary>
        /// Returns the given scroll position unchanged; Unity returns it moved by the user's
        /// scrolling.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
    }
}
