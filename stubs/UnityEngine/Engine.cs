// Stand-in for the Unity engine's services that the game's scripts call: input, screen, camera,
// a raycast against box colliders (no physics simulation), animation and audio players that only
// keep time, logging, application calls, PlayerPrefs kept in a file and GUILayout buttons.
// The host side (EngineHost) sets input, screen size and the pressed GUI buttons.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static bool mouseDown, mouseUp, pendingDown, pendingUp;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get; internal set; }
        public static Vector3 acceleration { get; internal set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 960;
    }

    public static class Time
    {
        public static float deltaTime { get { return EngineHost.FrameTime; } }
    }

    // An orthographic camera: orthographicSize is half the height of the world it shows.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (Component c in EngineHost.components)
                    if (c is Camera && ((Camera)c).enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera") return (Camera)c;
                return null;
            }
        }

        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
        public float pixelWidth { get { return Screen.width; } }

        float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (p.x - Screen.width / 2f) * UnitsPerPixel, eye.y + (p.y - Screen.height / 2f) * UnitsPerPixel, eye.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 eye = transform.position;
            return new Vector3((p.x - eye.x) / UnitsPerPixel + Screen.width / 2f, (p.y - eye.y) / UnitsPerPixel + Screen.height / 2f, p.z - eye.z);
        }

        // The ray starts at the camera's plane and looks along +z.
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    // Holds its flags only: falling bodies are the host's to move.
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public static class Physics
    {
        // The nearest active, enabled BoxCollider on the mask's layers whose box the ray passes through.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Component c in EngineHost.components)
            {
                BoxCollider box = c as BoxCollider;
                if (box == null || !box.enabled || !box.gameObject.activeInHierarchy || ((1 << box.gameObject.layer) & layerMask) == 0) continue;
                Vector3 scale = box.transform.lossyScale;
                Vector3 center = box.transform.position + Vector3.Scale(box.center, scale);
                Vector3 half = new Vector3(Mathf.Abs(box.size.x * scale.x), Mathf.Abs(box.size.y * scale.y), Mathf.Abs(box.size.z * scale.z)) / 2;
                if (Mathf.Abs(ray.origin.x - center.x) > half.x || Mathf.Abs(ray.origin.y - center.y) > half.y) continue;
                if (center.z + half.z < ray.origin.z) continue;
                float d = Math.Max(0, center.z - half.z - ray.origin.z);
                if (d <= distance && d < best)
                {
                    best = d;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class AnimationState
    {
        public bool enabled;
        public float weight;
        public float normalizedTime;
    }

    // Plays no art: a clip counts as playing for clipLength seconds of simulated time.
    public class Animation : Behaviour
    {
        public float clipLength = 1f;
        private float _playUntil = -1;
        private string _clip;
        private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public bool Play() { return Play(null); }
        public bool Play(string animation)
        {
            _clip = animation;
            _playUntil = EngineHost.time + clipLength;
            return true;
        }

        public bool isPlaying { get { return EngineHost.time < _playUntil; } }
        public bool IsPlaying(string name) { return isPlaying && _clip == name; }

        public AnimationState this[string name]
        {
            get
            {
                if (!_states.ContainsKey(name)) _states[name] = new AnimationState();
                return _states[name];
            }
        }

        // Nothing to pose: there is no art.
        public void Sample() { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            Debug.Log("AudioSource plays " + (clip == null ? "nothing" : clip.name));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static void Quit() { Console.WriteLine("Application.Quit()"); }
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL(" + url + ")"); }
    }

    // Kept in PlayerPrefs.txt in the working folder, one "key=value" a line, so progress survives a restart.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> _values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, int>();
                    if (File.Exists(FileName))
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int eq = line.LastIndexOf('=');
                            if (eq > 0) _values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                        }
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue) { return Values.ContainsKey(key) ? Values[key] : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FileName, lines);
        }

        // Host side: forget the values in memory (a restart); with clearSaved the file goes too.
        internal static void Reset(bool clearSaved)
        {
            _values = null;
            if (clearSaved && File.Exists(FileName)) File.Delete(FileName);
        }
    }

    public static class GUILayout
    {
        // True in the frame in which the host pressed the button with this text.
        public static bool Button(string text) { return EngineHost.guiPressed.Contains(text); }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate : YieldInstruction { }

    public class Coroutine : YieldInstruction { }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
