// Stand-in for Unity's Renderer, SpriteRenderer, Camera (a plain orthographic mapping over Screen), GUITexture,
// AudioSource (plays nothing) and Gizmos (draws nothing).
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Renderer : Component
    {
        Material[] materials = new Material[0];

        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

        /// <summary>
        /// This getter hands back the stored Material itself, while Unity's Renderer.material makes
        /// a per-renderer copy on first access; so here, edits made through material also show in
        /// the elements of sharedMaterials.
        /// </summary>
        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set { materials = new Material[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])materials.Clone(); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class GUITexture : Behaviour
    {
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public float orthographicSize { get; set; } = 5f;

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera cam in allCameras)
                {
                    if (cam.gameObject.CompareTag("MainCamera"))
                        return cam;
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Component c in Runtime.components)
                {
                    if (c is Camera cam && cam.isActiveAndEnabled && !cam.destroyed)
                        list.Add(cam);
                }
                return list.ToArray();
            }
        }

        // Half the view in world units: orthographicSize high, as wide as the screen's aspect makes it.
        Vector2 HalfView
        {
            get { return new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize); }
        }

        /// <summary>
        /// Unlike Unity, which applies the camera's rotation and, for a perspective camera, its
        /// projection, this stub only offsets from the camera's position; its results match Unity
        /// only for an unrotated orthographic camera looking along +z.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            Vector2 half = HalfView;
            return new Vector3(cam.x + (position.x * 2f - 1f) * half.x, cam.y + (position.y * 2f - 1f) * half.y, cam.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            Vector2 half = HalfView;
            return new Vector3(((position.x - cam.x) / half.x + 1f) / 2f, ((position.y - cam.y) / half.y + 1f) / 2f, position.z - cam.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public class AudioSource : Behaviour
    {
        // Clip lengths are unknown here: a clip that does not loop plays for one second.
        const float ClipLength = 1f;

        bool playing;
        float playStart;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.unscaledTime - playStart < ClipLength); }
        }

        public void Play()
        {
            playing = true;
            playStart = Time.unscaledTime;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
