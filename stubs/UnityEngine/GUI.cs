// Stand-in for the Unity engine's immediate-mode GUI: buttons answer the click of the frame, and what
// is drawn is recorded in Engine.drawn instead of being shown.
using System.Collections.Generic;

namespace UnityEngine {

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUISkin : Object { }

    public static class GUI {
        public struct Drawn {
            public string label;
            public Rect rect;
            public bool button;
            public override string ToString() { return (button ? "button " : "texture ") + label + " " + rect; }
        }

        public static GUISkin skin;
        public static Color color;
        public static int depth;
        public static Matrix4x4 matrix;
        internal static bool clickUsed;
        static readonly List<Rect> groups = new List<Rect>();

        /// <summary>Each OnGUI starts with the identity matrix, white and no group.</summary>
        internal static void Reset() {
            matrix = Matrix4x4.identity;
            color = Color.white;
            groups.Clear();
        }

        public static void BeginGroup(Rect r) { groups.Add(Absolute(r)); }
        public static void EndGroup() { groups.RemoveAt(groups.Count - 1); }

        static Rect Absolute(Rect r) {
            if (groups.Count == 0) return r;
            Rect g = groups[groups.Count - 1];
            return new Rect(g.x + r.x, g.y + r.y, r.width, r.height);
        }

        static Rect Record(Rect r, object content, bool button) {
            Rect a = Absolute(r);
            Vector3 p = matrix.MultiplyPoint(new Vector3(a.x, a.y, 0));
            Vector3 s = Vector3.Scale(matrix.scale, new Vector3(a.width, a.height, 0));
            string label = content is Texture ? ((Texture)content).name : (content ?? "").ToString();
            Engine.drawn.Add(new Drawn { label = label, button = button, rect = new Rect(p.x, Screen.height - p.y - s.y, s.x, s.y) });
            return a;
        }

        public static void DrawTexture(Rect r, Texture t) { Record(r, t, false); }
        /// <summary>
        /// The ScaleMode argument, and alphaBlend in the overload below, are ignored here, so the
        /// recorded rect is always the given rect. Unity would fit or crop the texture inside the
        /// rect according to the mode.
        /// </summary>
        public static void DrawTexture(Rect r, Texture t, ScaleMode mode) { Record(r, t, false); }
        public static void DrawTexture(Rect r, Texture t, ScaleMode mode, bool alphaBlend) { Record(r, t, false); }

        /// <summary>
        /// Here a button reports true in the frame the mouse goes down. Unity's GUI.Button reports
        /// true when the button is released over it.
        /// </summary>
        public static bool Button(Rect r, string text) { return Press(Record(r, text, true)); }
        public static bool Button(Rect r, Texture image) { return Press(Record(r, image, true)); }

        /// <summary>True for the first button, inside its groups, under the click of this frame.</summary>
        static bool Press(Rect a) {
            if (clickUsed) return false;
            Vector3 mouse = matrix.InversePoint(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
            foreach (Rect g in groups) if (!g.Contains(mouse)) return false;
            if (!a.Contains(mouse)) return false;
            clickUsed = true;
            return true;
        }
    }
}
