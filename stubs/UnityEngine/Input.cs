// Stand-in for Unity's engine (UnityEngine): touches, mouse and keys. The host feeds them a frame ahead.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        F = 102
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static Touch[] s_touches = new Touch[0];
        private static Vector3 s_mousePosition;
        private static bool s_mouseDown;
        private static bool s_mouseHeld;
        private static bool s_mouseUp;
        private static KeyCode s_keyDown;
        private static KeyCode s_keyUp;
        private static KeyCode s_nextKey;
        private static TouchPhase? s_nextPhase;
        private static Vector2 s_nextPoint;

        public static int touchCount
        {
            get { return s_touches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])s_touches.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return s_touches[index];
        }

        public static Vector3 mousePosition
        {
            get { return s_mousePosition; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_mouseDown;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_mouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_mouseUp;
        }

        // Down in the frame of the press, up in the next one.
        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && s_keyDown == key;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return key != KeyCode.None && s_keyUp == key;
        }

        // Host side: the pointer in screen coordinates (origin bottom-left) for the next frame.
        // On a touch device it is a touch, which also drives mouse button 0; elsewhere the mouse.
        public static void SetPointer(TouchPhase phase, Vector2 point)
        {
            s_nextPhase = phase;
            s_nextPoint = point;
        }

        // Host side: a key pressed in the next frame.
        public static void SetKey(KeyCode key)
        {
            s_nextKey = key;
        }

        internal static void BeginFrame()
        {
            s_keyUp = s_keyDown;
            s_keyDown = s_nextKey;
            s_nextKey = KeyCode.None;

            bool touchDevice = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
            s_touches = new Touch[0];
            s_mouseDown = s_mouseUp = false;
            if (s_nextPhase == null)
            {
                s_mouseHeld = false;
                return;
            }
            TouchPhase phase = s_nextPhase.Value;
            if (touchDevice)
            {
                s_touches = new Touch[] { new Touch { position = s_nextPoint, phase = phase } };
            }
            s_mousePosition = s_nextPoint;
            s_mouseDown = phase == TouchPhase.Began;
            s_mouseUp = phase == TouchPhase.Ended;
            s_mouseHeld = !s_mouseUp;
            s_nextPhase = null;
        }
    }
}
