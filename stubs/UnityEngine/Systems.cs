// Stand-in for the Unity engine: input, time, cursor, saved settings, screen, audio, camera and
// controller, doing for the scripts what the engine does, without a window, a device or sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        E,
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => PlayerLoop.key == key;
        public static bool GetMouseButtonDown(int button) => button == 0 && PlayerLoop.click;
        public static float GetAxis(string axisName) => PlayerLoop.Axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    /// <summary>The display's modes and the current one are given by the host's part.</summary>
    public static class Screen
    {
        public static Resolution[] resolutions = new Resolution[0];
        public static Resolution currentResolution;
        public static int width, height;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        /// <summary>For the host: Quit was called and the run should end.</summary>
        public static bool quitting { get; private set; }

        public static void Quit()
        {
            quitting = true;
        }
    }

    /// <summary>A blank placeholder: a name and no sound.</summary>
    public class AudioClip
    {
        public readonly string name;

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        /// <summary>For the host: what Play was last called with, since nothing is heard.</summary>
        public AudioClip played { get; private set; }

        public void Play()
        {
            played = clip;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        public static Camera main => PlayerLoop.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    /// <summary>Moves its transform; no collisions. It is no collider, so a ray never hits it.</summary>
    public class CharacterController : Component
    {
        public void Move(Vector3 motion)
        {
            transform.localPosition += motion;
        }
    }
}
