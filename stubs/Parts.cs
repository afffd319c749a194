// Stand-in for the rest of the Unity engine that the scripts touch: input, screen, saved prefs, resources,
// scenes, cameras, the plain art parts (animation, particles, sound, materials) and the UI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Escape
    }

    // The host sets a key, a click and the pointer for one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static KeyCode? key;

        public static bool GetKeyDown(KeyCode k) { return key == k; }
        /// <summary>
        /// This stub reports a key as held only in the frame the host sets it, because EndFrame
        /// clears it. Unity's GetKey stays true on every frame the key is held down.
        /// </summary>
        public static bool GetKey(KeyCode k) { return key == k; }
        /// <summary>
        /// Only button 0 can ever read as pressed in this stub. Unity reports the right and middle
        /// buttons as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouseDown && button == 0; }

        internal static void EndFrame()
        {
            mouseDown = false;
            key = null;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    // Kept in PlayerPrefs.txt in the working directory, one key=value a line.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0)
                            values[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
            }
            return values;
        }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (var pair in values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(file, lines);
        }

        public static int GetInt(string key)
        {
            return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return Values().TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value.ToString(CultureInfo.InvariantCulture);
            // Every set or delete rewrites the whole file at once. Unity keeps changes in memory
            // until PlayerPrefs.Save is called or the application quits.
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Values()[key] = value.ToString(CultureInfo.InvariantCulture);
            Save();
        }

        public static void DeleteKey(string key)
        {
            Values().Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values().Clear();
            Save();
        }
    }

    // What the host registered under a path.
    public static class Resources
    {
        public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out Object o) ? o : null;
        }

        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            if (o is GameObject go && typeof(Component).IsAssignableFrom(type))
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        return c;
            // If the object at the path is not of the asked type, this stub still returns it.
            // Unity's typed Load gives null in that case.
            return o;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("vibrate");
        }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// This stub has an empty body, so the quality level never changes. Unity switches to the
        /// quality level at that index.
        /// </summary>
        public static void SetQualityLevel(int index)
        {
        }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize = 4096;
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This stub fixes the field of view at 60 and nothing can change it. In Unity, fieldOfView
        /// is a settable camera property.
        /// </summary>
        const float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.components)
                    if (c is Camera cam && !c.destroyed && cam.enabled && c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy)
                        return cam;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float z = Math.Abs(p.z) < 1e-4f ? 1e-4f : p.z;
            return new Vector3(Screen.width / 2f + p.x * f / z, Screen.height / 2f + p.y * f / z, p.z);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class Animation : Behaviour
    {
        public string clip;

        public void Play(string animation)
        {
            clip = animation;
        }
    }

    public class ParticleSystem : Component
    {
        public int plays;

        public void Play()
        {
            plays++;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;

        public void Play()
        {
            Console.WriteLine("sound: " + (clip == null ? "none" : clip.name));
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name)
        {
            this.name = name;
        }

        public void SetColor(string property, Color value)
        {
            colors[property] = value;
        }
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        float fill = 1;

        // Kept within 0..1, as the engine does.
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static Action pending;

        // The host registers each scene's builder; its build index is the order of registration.
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void LoadScene(string name)
        {
            pending = scenes.Find(s => s.Key == name).Value;
        }

        public static void LoadScene(int buildIndex)
        {
            pending = scenes[buildIndex].Value;
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            Action build = pending;
            pending = null;
            Engine.Unload();
            Engine.Build(build);
        }
    }
}
