// Stand-in for the Unity engine (not the engine itself): physics, sound, animation, rendering, UI
// and scene components, written from what the game's scripts call. Nothing is drawn or heard, and
// there is no physics motion: velocity moves nothing, and the host says which colliders touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        internal Collision(GameObject other) { gameObject = other; }
    }

    /// <summary>A body of mass 1; forces change its velocities over one fixed step.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(torque, mode);
        public void MovePosition(Vector3 position) => transform.position = position;

        static Vector3 Change(Vector3 amount, ForceMode mode) =>
            mode == ForceMode.Force || mode == ForceMode.Acceleration ? amount * Time.fixedDeltaTime : amount;
    }

    /// <summary>Has no clip: a sound plays until stopped. playCount is for the host to report.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }

        public void Play() { isPlaying = true; playCount++; }
        public void Stop() => isPlaying = false;
    }

    /// <summary>Keeps the last state played, for the host to report; there are no transitions to trigger.</summary>
    public class Animator : Behaviour
    {
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
        public void SetTrigger(string name) { }
    }

    public class Canvas : Behaviour { }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SkinnedMeshRenderer : Renderer { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => Host.inFixedStep ? fixedDeltaTime : frameTime;
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale = 1;
        internal static float frameTime;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Down and Up hold for the one frame after the host presses or releases a key.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(string name) => GetKey(Key(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Key(name));

        static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

        internal static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        internal static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Clear() { held.Clear(); EndFrame(); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1;

        /// <summary>Kept within 0..maxValue.</summary>
        public float value
        {
            get => current;
            set => current = value < 0 ? 0 : value > maxValue ? maxValue : value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    /// <summary>Scene files are not part of this project: loading one empties the scene.</summary>
    public static class SceneManager
    {
        static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject go in Host.Objects) Object.Destroy(go);
            active = sceneBuildIndex;
        }
    }
}
