// Stand-in for Unity's sprites, renderers, sound, particles, animators and text meshes (not
// Unity's code): they only hold their state, a sprite, a colour, a clip played, a trigger set.
namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Vector2 pixels = new Vector2(256f, 256f);

        /// <summary>
        /// The pixel size / 100, whatever renders it.
        /// </summary>
        public Bounds bounds
        {
            get { return new Bounds { size = new Vector3(pixels.x / 100f, pixels.y / 100f, 0f) }; }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component CloneComponent()
        {
            Renderer copy = (Renderer)base.CloneComponent();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>
        /// The sprite's bounds times the scale; empty for an object of the scene that is not active
        /// in the hierarchy, as in Unity.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = sprite == null || !(gameObject.activeInHierarchy || gameObject.isAsset) ? new Vector3() : sprite.bounds.size;
                // Only the size is given, and it takes the local scale; Unity's renderer bounds
                // are in world space, with a centre and the parents' scale, which this stub leaves
                // out.
                Vector3 scale = transform.localScale;
                return new Bounds { size = new Vector3(size.x * scale.x, size.y * scale.y, 0f) };
            }
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        internal AudioClip lastOneShot;
        internal bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                lastOneShot = clip;
            }
        }

        public void Play()
        {
            playing = true;
        }

        public void Pause()
        {
            playing = false;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        internal bool paused;

        public void Play()
        {
            paused = false;
        }

        public void Pause()
        {
            paused = true;
        }
    }

    public class Animator : Behaviour
    {
        internal readonly System.Collections.Generic.Dictionary<string, (float length, string method)> clips =
            new System.Collections.Generic.Dictionary<string, (float length, string method)>();
        internal string lastTrigger;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            Engine.PlayClip(this, name);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// Draws nothing in this stub; Unity draws the sphere in the Scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
