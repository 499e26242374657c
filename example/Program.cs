using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Does the engine's part: loads the menu, then plays frames from typed commands until the input ends or the game quits.
public static class Program
{
    const string Commands = "commands: mouse DX DY, hold, release, point X Y, key R|Escape, hover NAME, leave NAME, click NAME, frames N, show\n";

    public static void Main()
    {
        Start();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    //project settings, a screen wider than 1920, then scene 0 and its first frame
    public static void Start()
    {
        LayerMask.names = Scenes.Layers;
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("IgnorePlayerCollision"));
        Screen.width = 2560;
        Screen.height = 1440;
        Input.mousePosition = new Vector3(1280, 720);
        PlayerLoop.Start(Scenes.All);
        PlayerLoop.Frame(1 / 60f);
    }

    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        float[] n = arg.Split(' ').Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        GameObject ui = Object.FindObjectsOfType<Button>().Select(b => b.gameObject).FirstOrDefault(g => g.name == arg || g.GetComponentInChildren<Text>()?.text == arg);
        bool twoNumbers = n.Length == 2 && !n.Any(float.IsNaN);
        switch (words[0])
        {
            case "mouse" when twoNumbers:
                Input.mouseX = n[0];
                Input.mouseY = n[1];
                break;
            case "point" when twoNumbers:
                Input.mousePosition = new Vector3(n[0], n[1]);
                break;
            case "hold":
            case "release":
                Input.mouseHeld = words[0] == "hold";
                break;
            case "key" when (arg == "R" || arg == "Escape"):
                Input.keyDown = Enum.Parse<KeyCode>(arg);
                break;
            //the event wiring that the scenes hold
            case "hover" when ui != null:
                ui.GetComponent<MenuButton>()?.Grow();
                ui.GetComponent<QuitButton>()?.Grow();
                break;
            case "leave" when ui != null:
                ui.GetComponent<MenuButton>()?.Shrink();
                ui.GetComponent<QuitButton>()?.Shrink();
                break;
            case "click" when ui != null:
                if (ui.GetComponent<Button>().interactable)
                {
                    ui.GetComponent<MenuButton>()?.LoadLevel();
                    ui.GetComponent<QuitButton>()?.Quit();
                }
                break;
            case "frames" when int.TryParse(arg, out int frames):
                for (int i = 0; i < frames && !Application.quit; i++)
                {
                    PlayerLoop.Frame(1 / 60f);
                    Input.keyDown = KeyCode.None;
                }
                break;
            case "show":
                return Show();
            default:
                return Commands;
        }
        return Application.quit ? "quit\n" : "";
    }

    static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine($"scene {SceneManager.GetActiveScene().buildIndex}, cursor {(Cursor.visible ? "visible" : "hidden")} {Cursor.lockState}, screen {Screen.width}x{Screen.height}, dither {Graphics.lastMaterial?.GetFloat("_DitherStrength"):F3}");
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            GameObject g = t.gameObject;
            s.Append($"{g.name} [{g.tag}] {t.position}");
            Renderer r = g.GetComponent<Renderer>();
            if (r != null)
            {
                s.Append(r.enabled ? $" colour {Name(r.material.GetColor("_OutlineColor"))} fill {Name(r.material.color)}" : " hidden");
            }
            if (g.GetComponent<MeshFilter>()?.mesh != null)
            {
                s.Append(" shape " + g.GetComponent<MeshFilter>().mesh.name);
            }
            if (g.GetComponent<ParticleType>() != null)
            {
                s.Append(" charge " + g.GetComponent<ParticleType>().Charge);
            }
            if (g.layer != 0)
            {
                s.Append(" layer " + LayerMask.names[g.layer]);
            }
            if (g.GetComponent<Text>() != null)
            {
                s.Append($" text \"{g.GetComponent<Text>().text}\"");
            }
            if (Vector3.Distance(t.localScale, Vector3.one) > 0.005f)
            {
                s.Append($" scale {t.localScale.x:F2}");
            }
            if (g.GetComponent<Button>() != null)
            {
                s.Append(" interactable " + g.GetComponent<Button>().interactable);
            }
            if (g.GetComponent<Camera>() != null)
            {
                s.Append($" fov {g.GetComponent<Camera>().fieldOfView:F1}");
            }
            s.AppendLine();
        }
        return s.ToString();
    }

    static string Name(Color c)
    {
        int i = Array.IndexOf(Scenes.Colors, c);
        return i >= 0 ? Scenes.ColorNames[i] : c == Color.white ? "white" : c.a == 0 ? "none" : $"({c.r:F2}, {c.g:F2}, {c.b:F2})";
    }
}
