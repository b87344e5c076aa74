// Stand-in for the Unity engine, not the engine itself: input, time, cursor, animator, audio and
// saved preferences as src/ calls them. The host sets the held buttons and axes for each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        /// <summary>Set by the host: the buttons held and the axes' values for the coming frames.</summary>
        public static readonly HashSet<string> held = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static HashSet<string> _now = new HashSet<string>(), _last = new HashSet<string>();

        internal static void NextFrame()
        {
            _last = _now;
            _now = new HashSet<string>(held);
        }

        public static bool GetButton(string buttonName) => _now.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => _now.Contains(buttonName) && !_last.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !_now.Contains(buttonName) && _last.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        /// <summary>The screen centre while the cursor is locked; the unlocked pointer rests in the corner.</summary>
        public static Vector3 mousePosition => Cursor.lockState == CursorLockMode.Locked
            ? new Vector3(Camera.screenWidth / 2, Camera.screenHeight / 2, 0) : Vector3.zero;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _bools.TryGetValue(name, out bool value) && value;
    }

    public class MeshRenderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A named blank placeholder.</summary>
    public class AudioClip : Object { }

    /// <summary>The speakers' stand-in prints one line with the clip's name when a sound starts. A blank clip
    /// has no length, so only a looping sound goes on playing, until it is stopped or its loop ends.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private bool _playing;

        public bool isPlaying => _playing && loop;

        public void Play()
        {
            _playing = true;
            Console.WriteLine($"  ♪ {clip?.name}");
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"  ♪ {clip?.name}");

        public void Stop() => _playing = false;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => _ints[key] = value;
        public static int GetInt(string key) => _ints.TryGetValue(key, out int value) ? value : 0;
        public static bool HasKey(string key) => _ints.ContainsKey(key);
    }
}
