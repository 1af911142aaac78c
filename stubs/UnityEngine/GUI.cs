// Stand-in for Unity's immediate-mode GUI (UnityEngine): GUI, GUIStyle, GUISkin, GUITexture and
// textures. What a frame draws goes into a list the host can print; a click is a mouse press and
// release at one GUI point in one frame, taken by the first Button or Toggle whose rect holds it.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>One thing drawn in a frame (host API): kind, rect in GUI pixels, text or texture name.</summary>
    public sealed class GuiEntry
    {
        public string kind, text, texture;
        public Rect rect;
        public override string ToString() => $"{kind} {rect} {(texture ?? "")} \"{text}\"";
    }

    public static class GUI
    {
        public static Color color = Color.white;
        /// <summary>While false, Buttons and Toggles take no click.</summary>
        public static bool enabled = true;
        internal static Vector2? click, held;
        static bool clickTaken;
        static Vector2 offset;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static List<GuiEntry> drawing = new List<GuiEntry>();
        internal static List<GuiEntry> lastFrame = new List<GuiEntry>();

        internal static void BeginFrame()
        {
            drawing = new List<GuiEntry>();
            clickTaken = false;
            enabled = true;
            offset = default;
            groups.Clear();
        }

        internal static void EndFrame()
        {
            lastFrame = drawing;
            click = null;
        }

        internal static void Clear()
        {
            BeginFrame();
            lastFrame = drawing;
            click = held = null;
            color = Color.white;
        }

        static Rect Place(string kind, Rect r, string text, Texture texture)
        {
            var placed = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
            drawing.Add(new GuiEntry { kind = kind, rect = placed, text = text, texture = texture ? texture.name : null });
            return placed;
        }

        static bool Clicked(Rect placed)
        {
            if (!enabled || clickTaken || click == null || !placed.Contains(click.Value)) return false;
            clickTaken = true;
            return true;
        }

        public static bool Button(Rect position, string text, GUIStyle style) =>
            Clicked(Place("Button", position, text, style?.normal.background));

        /// <summary>True while the mouse is held over it.</summary>
        public static bool RepeatButton(Rect position, string text, GUIStyle style)
        {
            Rect placed = Place("RepeatButton", position, text, style?.normal.background);
            return held != null && placed.Contains(held.Value);
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) =>
            Clicked(Place("Toggle", position, text, style?.normal.background)) ? !value : value;

        public static void Label(Rect position, string text, GUIStyle style) => Place("Label", position, text, null);

        public static void DrawTexture(Rect position, Texture image)
        {
            if (!image) { Debug.Log("null texture passed to GUI.DrawTexture"); return; }
            Place("Texture", position, null, image);
        }

        public static void BeginGroup(Rect position) => BeginGroup(position, null);

        public static void BeginGroup(Rect position, Texture image)
        {
            if (image) Place("Texture", position, null, image);
            groups.Push(offset);
            offset = new Vector2(offset.x + position.x, offset.y + position.y);
        }

        public static void EndGroup() => offset = groups.Pop();
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.white;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUISkin : Object { }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public static class Screen
    {
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
    }
}
