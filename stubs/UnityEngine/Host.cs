// Stand-in for the Unity engine: time, input, screen, application and the plain components
// (camera, canvas, sound, particles, sprites). Nothing is drawn or heard; each keeps only its state.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime => Engine.fixedStep;
        public static float timeScale = 1f;
        public static float realtimeSinceStartup;
    }

    public enum KeyCode { W, S, P, R, Period, Escape, UpArrow, DownArrow, KeypadEnter, Mouse0 }

    /// <summary>A key is down in the frame after Engine.Press.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
        public static bool GetKeyDown(string name) => Engine.down.Contains(name);
        /// <summary>
        /// True only in the frame after Engine.Press, since the down set is cleared each frame;
        /// Unity's anyKey stays true while a key is held.
        /// </summary>
        public static bool anyKey => Engine.down.Count > 0;
    }

    public static class Application
    {
        public static string persistentDataPath = Path.GetTempPath();
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting; Unity's Quit also closes the built player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
        public static bool fullScreen = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class WaitForSecondsRealtime
    {
        internal float time;

        public WaitForSecondsRealtime(float time) { this.time = time; }
    }

    public class Camera : Behaviour
    {
        public float aspect = 4f / 3f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class SpriteRenderer : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
