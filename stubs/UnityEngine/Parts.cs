// Stand-in for Unity's plain parts (renderers, sprites, textures, animator, camera, cursor, sound,
// particles) and its static services (Time, Input, Debug): they keep their state and nothing is
// drawn or heard.
using System;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Animator : Behaviour
    {
        /// <summary>The name of the state last played.</summary>
        public string state;
        public void Play(string stateName, int layer = -1) => state = stateName;
    }

    /// <summary>An orthographic camera of size 5 on a 1920 x 1080 screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public const float pixelWidth = 1920, pixelHeight = 1080;

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 c = transform.position;
            float halfHeight = orthographicSize, halfWidth = orthographicSize * pixelWidth / pixelHeight;
            // Camera rotation is ignored, and screen.z comes back as the world z. Unity instead
            // places the point screen.z units in front of the camera, so a z of 0 there gives the
            // camera's own z.
            return new Vector3(c.x + (screen.x / pixelWidth * 2 - 1) * halfWidth, c.y + (screen.y / pixelHeight * 2 - 1) * halfHeight, screen.z);
        }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        /// <summary>The custom cursor's texture; null while the system cursor shows.</summary>
        public static Texture2D current;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            if (ReferenceEquals(texture, current)) return;
            current = texture;
            Console.WriteLine("Cursor: " + (texture is null ? "system" : texture.name));
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Plays from its object's start for duration seconds.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        [NonSerialized] double startTime;
        internal override void EngineAwake() => startTime = Engine.now;
        public bool IsAlive() => !awoken || Engine.now < startTime + duration - 1e-6;
    }

    public static class Time
    {
        public static float time => (float)Engine.now;
        public static float deltaTime => Engine.FrameTime;
        public static float fixedDeltaTime => 0.02f;
        public static int frameCount => Engine.frame;
    }

    public enum KeyCode { None, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, S, W }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
        /// <summary>
        /// Only button 0 can ever report a press here, while Unity also reports presses of buttons
        /// 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDownThisFrame;
        public static Vector3 mousePosition => Engine.mousePosition;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.UI
{
    /// <summary>Placeholder so that `using UnityEngine.UI;` compiles; no script uses it.</summary>
    public class Image : Behaviour { }
}
