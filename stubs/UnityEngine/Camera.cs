// Stand-in for Unity's camera and screen (not Unity's code): a 600 x 1000 pixel screen and
// orthographic cameras of size 5, so a camera at (0, 0, -10) shows x -3..3 and y -5..5.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float aspect = 0.6f;
        /// <summary>
        /// Fixed at 5 and rotation is ignored below, unlike Unity, where orthographicSize can be
        /// set and rotation changes the mapping.
        /// </summary>
        private const float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                return Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3((w.x - p.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2f * orthographicSize) + 0.5f, w.z - p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 600; }
        }

        public static int height
        {
            get { return 1000; }
        }
    }
}
