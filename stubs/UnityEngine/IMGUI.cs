// Stand-in for the Unity engine: immediate-mode GUI, with clicks and typed text queued by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIContent
    {
        public GUIContent(string text) { this.text = text; }

        public string text { get; set; }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }

        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyle() { }

        /// <summary>
        /// Copies only the font size, wrapping, alignment and three text colours here, while
        /// Unity's copy constructor copies the whole style, including backgrounds, font and
        /// offsets.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            wordWrap = other.wordWrap;
            alignment = other.alignment;
            normal.textColor = other.normal.textColor;
            hover.textColor = other.hover.textColor;
            focused.textColor = other.focused.textColor;
        }

        public GUIStyleState normal { get; } = new GUIStyleState();
        public GUIStyleState hover { get; } = new GUIStyleState();
        public GUIStyleState focused { get; } = new GUIStyleState();
        public int fontSize { get; set; }
        public bool wordWrap { get; set; }
        public TextAnchor alignment { get; set; }

        /// <summary>
        /// Always gives 0 in this stub, whereas Unity measures the content's height at the given
        /// width from the style's font and wrapping.
        /// </summary>
        public float CalcHeight(GUIContent content, float width) { return 0f; }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle box { get; } = new GUIStyle();
        public GUIStyle button { get; } = new GUIStyle();
        public GUIStyle toggle { get; } = new GUIStyle();
        public GUIStyle textField { get; } = new GUIStyle();
    }

    // Nothing is drawn, but what a frame draws outside scroll views is listed for the host. A click queued by the host makes
    // the next Button/Toggle with that text return true / flip; queued text is what the next TextField returns.
    public static class GUI
    {
        private static readonly List<string> clicks = new List<string>();
        private static readonly Queue<string> texts = new Queue<string>();
        private static readonly List<(string kind, string text)> drawn = new List<(string, string)>();
        private static int scrollDepth;

        /// <summary>What the last frame drew outside scroll views, in order: ("button", text), ("toggle on"/"toggle off", text),
        /// ("field", text), ("label", text), ("box", text); empty texts are left out.</summary>
        public static IReadOnlyList<(string kind, string text)> Drawn { get { return drawn; } }

        internal static void BeginFrame()
        {
            drawn.Clear();
            scrollDepth = 0;
        }

        private static void Draw(string kind, string text)
        {
            if (scrollDepth == 0 && !string.IsNullOrEmpty(text)) drawn.Add((kind, text));
        }

        public static GUISkin skin { get; set; } = new GUISkin();

        public static void QueueClick(string text) { clicks.Add(text); }

        public static void QueueText(string text) { texts.Enqueue(text); }

        private static bool Clicked(string text) { return clicks.Remove(text); }

        public static bool Button(Rect position, string text) { Draw("button", text); return Clicked(text); }

        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            if (Clicked(text)) value = !value;
            Draw(value ? "toggle on" : "toggle off", text);
            return value;
        }

        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            if (texts.Count > 0)
            {
                text = texts.Dequeue();
                if (text.Length > maxLength) text = text.Substring(0, maxLength);
            }
            Draw("field", text);
            return text;
        }

        public static void Box(Rect position, string text) { Draw("box", text); }

        public static void Box(Rect position, string text, GUIStyle style) { Draw("box", text); }

        public static void Label(Rect position, string text, GUIStyle style) { Draw("label", text); }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            scrollDepth++;
            return scrollPosition;
        }

        public static void EndScrollView() { scrollDepth--; }

        internal static void Reset()
        {
            clicks.Clear();
            texts.Clear();
            BeginFrame();
        }
    }
}
