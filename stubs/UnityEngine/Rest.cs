// Stand-in for the Unity engine: cameras, renderers and materials that draw nothing, sound that plays nothing,
// input that the host sets each frame, the screen, the cursor, saved settings kept in memory, attributes and UI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public Color startColor;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) { }

        /// <summary>
        /// Copies only the colour and float tables; Unity's copy also takes the source's shader and
        /// its other properties.
        /// </summary>
        public Material(Material source)
        {
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.GetValueOrDefault(name); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.GetValueOrDefault(name); }
    }

    public class Shader : Object
    {
        // Finds a shader file shipped beside the game by the name that it declares.
        public static Shader Find(string name)
        {
            // Reads .shader files from the program's folder; Unity looks the name up among the
            // shaders built into the player.
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.shader"))
            {
                if (Regex.Match(File.ReadAllText(file), "^\\s*Shader\\s+\"([^\"]*)\"").Groups[1].Value == name)
                {
                    return new Shader { name = name };
                }
            }
            return null;
        }
    }

    public class RenderTexture : Object
    {
    }

    public static class Graphics
    {
        // For the host: the material of the last image effect, standing for what the screen shows.
        public static Material lastMaterial;

        /// <summary>
        /// Draws nothing; Unity renders source into dest through the material.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { lastMaterial = mat; }
    }

    public class AudioSource : Behaviour
    {
        public void Play() { }
    }

    public enum KeyCode { None, R, Escape }

    public static class Input
    {
        // Set by the host: the mouse's movement, its left button, the pointer and the key down this frame.
        public static float mouseX, mouseY;
        public static bool mouseHeld;
        public static KeyCode keyDown;
        public static Vector3 mousePosition;

        public static float GetAxis(string axisName) { return axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0f; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        /// <summary>
        /// Only one key can be down per frame here; Unity reports every key pressed that frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static Vector3 insideUnitSphere { get { return Inside(3); } }
        public static Vector2 insideUnitCircle { get { Vector3 v = Inside(2); return new Vector2(v.x, v.y); } }

        static Vector3 Inside(int dimensions)
        {
            Vector3 v;
            do
            {
                v = new Vector3(Next(), Next(), dimensions == 3 ? Next() : 0f);
            } while (v.magnitude > 1f);
            return v;
        }

        static float Next() { return (float)random.NextDouble() * 2f - 1f; }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;

        /// <summary>
        /// Applies at once and ignores fullscreen; Unity changes the resolution at the end of the
        /// frame and sets the full-screen mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        // Read by the host, which stops.
        public static bool quit;

        public static void Quit() { quit = true; }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.GetValueOrDefault(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
