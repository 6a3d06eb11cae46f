// Stand-in for Unity's input (not Unity's code): what the host set for this frame, one key press
// and one touch that begins, which is also a left click at the same point.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.Keys.Contains(key);
        }

        public static int touchCount
        {
            get { return Engine.TapPoint.HasValue ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            return new Touch { position = Engine.TapPoint.Value, phase = TouchPhase.Began, fingerId = index };
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.TapPoint.HasValue;
        }

        public static Vector3 mousePosition
        {
            get { return Engine.TapPoint ?? Vector2.zero; }
        }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public enum TouchPhase
    {
        Began
    }

    public enum KeyCode
    {
        Escape,
        Space,
        P,
        Q
    }
}
