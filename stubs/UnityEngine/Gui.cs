// Stand-in for Unity's engine (UnityEngine): immediate-mode GUI. The renderer is not rebuilt:
// each frame's draws are recorded for the host to print.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public FontStyle fontStyle;
    }

    public enum EventType
    {
        Repaint = 7,
        Layout = 8
    }

    // The GUI event that OnGUI runs for: each frame a Layout, then a Repaint, as Unity sends them.
    public class Event
    {
        public static Event current;
        public EventType type;
    }

    // Host side: one draw of the frame, in GUI coordinates (origin top-left).
    public class GUIDraw
    {
        public Rect rect;
        public string texture;
        public string text;
        public float angle;

        public override string ToString()
        {
            string what = text == null ? "image " + texture : "label \"" + text + "\"";
            string rotated = angle == 0 ? "" : string.Format(CultureInfo.InvariantCulture, " rotated {0:F1}", angle);
            return string.Format(CultureInfo.InvariantCulture, "{0} at ({1:F0}, {2:F0}, {3:F0}, {4:F0}){5}", what, rect.x, rect.y, rect.width, rect.height, rotated);
        }
    }

    public static class GUI
    {
        internal static readonly List<GUIDraw> s_draws = new List<GUIDraw>();

        // Host side: the last frame's draws, in order.
        public static GUIDraw[] draws
        {
            get { return s_draws.ToArray(); }
        }

        // As in Unity, only the Repaint event draws.
        public static void DrawTexture(Rect position, Texture image)
        {
            if (Event.current.type != EventType.Repaint) { return; }
            if (image == null)
            {
                Debug.LogWarning("GUI.DrawTexture: the texture is null, nothing is drawn");
                return;
            }
            s_draws.Add(new GUIDraw { rect = position, texture = image.name, angle = GUIUtility.s_angle });
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (Event.current.type != EventType.Repaint) { return; }
            s_draws.Add(new GUIDraw { rect = position, text = text, angle = GUIUtility.s_angle });
        }
    }

    public static class GUIUtility
    {
        // The GUI matrix is kept as its angle alone; it is reset before each OnGUI.
        internal static float s_angle;

        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            // This stub ignores the pivot and keeps only the summed angle. In Unity, the rotation
            // around the pivot also moves what is drawn.
            s_angle += angle;
        }
    }
}
