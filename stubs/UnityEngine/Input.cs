// Stand-in for Unity's engine: the input device and the immediate-mode GUI, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        W,
        Space,
        Escape,
        Mouse0,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();
        static Vector3 lastPosition;
        static bool touching;
        static bool touchedBefore;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touching || touchedBefore ? 1 : 0; } }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        // このフレームのポインタの縦の移動 x 0.1
        public static float GetAxis(string axisName)
        {
            // Every axis other than Mouse Y reads 0 here, whereas Unity's default Horizontal and
            // Vertical axes follow the arrow and WASD keys.
            return axisName == "Mouse Y" ? (mousePosition.y - lastPosition.y) * 0.1f : 0;
        }

        public static Touch GetTouch(int index)
        {
            // The index is ignored: at most one touch exists, and every index returns it.
            TouchPhase phase = !touchedBefore ? TouchPhase.Began : !touching ? TouchPhase.Ended
                : mousePosition.x != lastPosition.x || mousePosition.y != lastPosition.y ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { phase = phase };
        }

        /// <summary>ホスト: ポインタを動かす (placed: フレームの前からそこにある)</summary>
        public static void Move(float x, float y, bool placed = false)
        {
            mousePosition = new Vector3(x, y, 0);
            if (placed)
            {
                lastPosition = mousePosition;
            }
        }

        /// <summary>ホスト: キーやマウスボタンを押す、離す</summary>
        public static void Hold(KeyCode key, bool down)
        {
            if (down)
            {
                held.Add(key);
            }
            else
            {
                held.Remove(key);
            }
        }

        /// <summary>ホスト: 指を置く、離す (マウスボタン0も押される)</summary>
        public static void HoldTouch(bool down)
        {
            touching = down;
            Hold(KeyCode.Mouse0, down);
        }

        internal static void EndFrame()
        {
            before = new HashSet<KeyCode>(held);
            lastPosition = mousePosition;
            touchedBefore = touching;
        }

        internal static void Reset()
        {
            held.Clear();
            before.Clear();
            mousePosition = lastPosition = Vector3.zero;
            touching = touchedBefore = false;
        }
    }

    public static class GUI
    {
        /// <summary>このフレームに描いたラベル</summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text)
        {
            labels.Add(text);
        }

        // ボタン0を押している間、ポインタの下の値を返す (GUIのyは上から)
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            float x = Input.mousePosition.x;
            float y = Screen.height - Input.mousePosition.y;
            // The value jumps to the pointer whenever button 0 is held inside the rectangle;
            // Unity's slider also keeps tracking a drag that leaves it.
            if (!Input.GetMouseButton(0) || x < position.x || x > position.x + position.width || y < position.y || y > position.y + position.height)
            {
                return value;
            }
            return leftValue + (rightValue - leftValue) * (x - position.x) / position.width;
        }
    }
}
