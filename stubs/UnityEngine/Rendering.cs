// Stand-in for Unity's rendering and audio components. Nothing is drawn or played: renderers, cameras and
// audio sources keep what is set (AudioSource.Play sets isPlaying, Stop clears it).
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader == null ? "" : shader.name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material material;

        /// <summary>Nothing is culled: a renderer on an active object counts as seen.</summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public float startWidth = 1f, endWidth = 1f;
        public Color startColor = Color.white, endColor = Color.white;

        public int positionCount
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetPositions(Vector3[] points) { positions = (Vector3[])points.Clone(); }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        /// <summary>The first enabled active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>Screen pixels (1920x1080) to world units in front of an unrotated camera; z is the
        /// distance from the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float half = orthographic ? orthographicSize : p.z * (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (p.x / Screen.width * 2 - 1) * half * aspect, eye.y + (p.y / Screen.height * 2 - 1) * half, eye.z + p.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        [System.NonSerialized] bool playing;

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void PlayDelayed(float delay) { playing = true; }
        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }
}
