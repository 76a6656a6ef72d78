// Stand-in for the rest of the Unity engine that the game's scripts use: time, input, logging,
// screen and render settings, resources, the plain components (camera, audio, art, effects) and
// the inspector's attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>The frame's time times timeScale.</summary>
        public static float deltaTime;
    }

    public enum KeyCode { Alpha0, P }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static void Press(KeyCode key) { pressed.Add(key); }
        internal static void NextFrame() { down = pressed; pressed = new HashSet<KeyCode>(); }
        internal static void Clear() { pressed.Clear(); down.Clear(); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Screen
    {
        /// <summary>The system's setting (-2) until a script changes it.</summary>
        public static int sleepTimeout = -2;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Resources
    {
        // The assets of the packages' Resources folders: RCC's snow material.
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>
        {
            { "RCCSnowPhysics", new PhysicMaterial("RCCSnowPhysics") },
        };

        public static Object Load(string path)
        {
            assets.TryGetValue(path, out Object asset);
            return asset;
        }
    }

    public class Material : Object { }
    public class Texture2D : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Camera : Behaviour { }
    public class LensFlare : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; Debug.Log("Effect " + name + " plays"); }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("Sound " + clip.name + " plays on " + name); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
