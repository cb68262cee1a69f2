// Stand-in for Unity's engine services and built-in components (not rebuilt here): time, saved
// prefs, the log, resources, scene loading, and components whose renderer, physics or animation
// engine is absent; each keeps only the state that the scripts read back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time, timeScale = 1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in this in-memory dictionary, so nothing survives the process. Unity
        /// writes them to persistent storage.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadPrefab(path); }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.objects.ToList().SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return Engine.sceneName; } }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
    }

    public static class Screen
    {
        /// <summary>
        /// The width is fixed at 800 here, whereas Unity reports the real screen width in pixels.
        /// </summary>
        public static int width = 800;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>
        /// This stub never hits anything and always returns an empty hit. Unity casts against scene
        /// colliders.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { hit = new RaycastHit(); return false; }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        public Material material
        {
            get { return _material ?? (_material = new Material { color = sharedMaterial.color }); }
        }
    }

    public class SpriteRenderer : Renderer { }

    public class Sprite : Object { }

    /// <summary>No animation engine: remembers the state last played, its start time and speed.</summary>
    public class Animator : Behaviour
    {
        public string state;
        public float normalizedTime;
        public float speed = 1;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) { state = stateName; this.normalizedTime = normalizedTime; }
        public void CrossFade(string stateName, float transitionDuration) { state = stateName; normalizedTime = 0; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
