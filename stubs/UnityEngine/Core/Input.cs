// Stand-in for UnityEngine.Input, Touch and TouchPhase (plain, for running the game's scripts off-engine): input set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    /// <summary>
    /// What the host set: mouse position and buttons (Host.MousePosition, Host.MouseDown/MouseUp: the Down/Up state is true
    /// during the next frame), touches (Host.SetTouches; they stay until set again) and axes (Host.SetAxis).
    /// </summary>
    public static class Input
    {
        internal static Vector3 s_MousePosition;
        internal static readonly bool[] s_Held = new bool[3];
        internal static readonly int[] s_DownFrame = { -1, -1, -1 };
        internal static readonly int[] s_UpFrame = { -1, -1, -1 };
        internal static Touch[] s_Touches = new Touch[0];
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static bool GetMouseButtonDown(int button) { return Valid(button) && s_DownFrame[button] == Time.frameCount; }
        public static bool GetMouseButtonUp(int button) { return Valid(button) && s_UpFrame[button] == Time.frameCount; }

        static bool Valid(int button) { return button >= 0 && button < 3; }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

        public static float GetAxis(string axisName)
        {
            float v;
            return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        internal static void Reset()
        {
            s_MousePosition = Vector3.zero;
            for (int i = 0; i < 3; i++) { s_Held[i] = false; s_DownFrame[i] = -1; s_UpFrame[i] = -1; }
            s_Touches = new Touch[0];
            s_Axes.Clear();
        }
    }
}
