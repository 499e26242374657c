using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The scenes, built in code as the scene files would hold them, in build order: 0 the menu, 1 and 2 the experiments.
public static class Scenes
{
    public static readonly Action[] All = { MenuScene, Experiment1, Experiment2 };

    //project settings: colours and shapes in the order of ParticleType's Col and Shape, and the layers
    public static readonly Color[] Colors = { new Color(1, 0.2f, 0.2f), new Color(0.2f, 0.4f, 1), new Color(1, 0.9f, 0.2f) };
    public static readonly string[] ColorNames = { "Red", "Blue", "Yellow" };
    public static readonly Mesh[] Shapes = { new Mesh { name = "Triangle" }, new Mesh { name = "Square" }, new Mesh { name = "Circle" } };
    public static readonly string[] Layers = { "Default", "Player", "IgnorePlayerCollision" };

    static readonly Color black = new Color(0, 0, 0);

    //prefabs, kept under an inactive object out of the running scene
    static GameObject virtualParticle, canvas, button;

    static void MenuScene()
    {
        Prefabs();
        Add<MenuCamera>(MainCamera(Vector3.zero), "rotSpeed", 10f);
        GameObject menu = Make("Menu", new Vector3(0, 0, 40));
        Add<Menu>(menu, "virtualParticleSpawner", Spawner(menu));
        Add<MenuButtonsParent>(Make("Buttons", Vector3.zero), "speed", 300f, "Button", button);
        GameObject quit = Make("Quit", new Vector3(0, -300, 0));
        quit.AddComponent<QuitButton>();
        quit.AddComponent<Button>();
        Add<Text>(quit, "text", "Quit");
        GameObject music = Make("Music", Vector3.zero);
        music.AddComponent<AudioSource>();
        music.AddComponent<BackgroundMusic>();
    }

    //one player particle; a parent particle woken by a trigger releases the particles and an antiparticle
    static void Experiment1()
    {
        Prefabs();
        GameObject player = Player("Player", 0, 0, false);
        Follow(player, false);
        GameObject parent = Body("ParentParticle", "ParentParticle", new Vector3(0, 0, 70), null, 0.5f);
        parent.AddComponent<Rigidbody>();
        Bursts(parent);
        Add<ParentParticleMove>(parent, "player", player.transform);
        GameObject antiparticle = Body("Antiparticle", "Antiparticle", new Vector3(0, -0.3f, 70), parent.transform, 0.5f);
        antiparticle.AddComponent<Rigidbody>();
        Bursts(antiparticle);
        antiparticle.AddComponent<ParticleCollision>();
        Add<AntiparticleMovement>(antiparticle, "perpSpeed", 4f, "orbitSpeed", 1f, "radius", 5.5f);
        GameObject[] children = {
            Lane("Particle A", new Vector3(0, 0.3f, 70), parent.transform, 0, 0, 0, new Vector2(0, 4)),
            Lane("Particle B", new Vector3(0.3f, 0, 70), parent.transform, 1, 1, 1, new Vector2(4, 0)),
            antiparticle
        };
        Add<ParentParticleCollision>(parent, "childParticles", children, "player", player.transform);
        foreach (GameObject child in children)
        {
            child.SetActive(false);
        }
        parent.SetActive(false);
        GameObject trigger = Make("Trigger", new Vector3(0, 0, 20));
        Add<Collider>(trigger, "radius", 6f, "isTrigger", true);
        Add<ParentParticleTrigger>(trigger, "parentParticle", parent);
        Add<BarrierRotate>(Body("Barrier", "Barrier", new Vector3(0, 3.5f, 130), null, 1f), "rotSpeed", 90f);
        Detector(new Vector3(0, 0, 160));
        End(new Vector3(0, 0, 200));
    }

    //two charged player particles, and the particles that cancel their charge
    static void Experiment2()
    {
        Prefabs();
        PlayerParticleCollision a = Player("Player A", -2, 1, true).GetComponent<PlayerParticleCollision>();
        PlayerParticleCollision b = Player("Player B", 2, -1, true).GetComponent<PlayerParticleCollision>();
        Set(a, "otherPlayerParticle", b);
        Set(b, "otherPlayerParticle", a);
        Follow(a.gameObject, true);
        Lane("Particle A", new Vector3(-4, 0, 0), null, 1, 1, -1, new Vector2(-4, 0));
        Lane("Particle B", new Vector3(4, 0, 0), null, 1, 1, 1, new Vector2(4, 0));
        Detector(new Vector3(0, 0, 100));
        End(new Vector3(0, 0, 140));
    }

    static void Prefabs()
    {
        Transform prefabs = Make("Prefabs", Vector3.zero).transform;
        prefabs.gameObject.SetActive(false);
        virtualParticle = Make("VirtualParticle", Vector3.zero, prefabs);
        Add<VirtualParticle>(virtualParticle, "rotSpeed", 2f, "speed", 10f, "decayTime", 2f);
        canvas = Make("ChargeCanvas", Vector3.zero, prefabs);
        Add<ChargeText>(canvas, "txt", Make("Text", Vector3.zero, canvas.transform).AddComponent<Text>());
        button = Make("Button", Vector3.zero, prefabs);
        button.AddComponent<MenuButton>();
        button.AddComponent<Button>();
        Make("Text", Vector3.zero, button.transform).AddComponent<Text>();
    }

    static GameObject MainCamera(Vector3 position)
    {
        GameObject cam = Make("Main Camera", position, null, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<Dither>();
        return cam;
    }

    static void Follow(GameObject player, bool multiple)
    {
        GameObject cam = MainCamera(new Vector3(0, 0, -10));
        Add<CameraMovement>(cam, "playerParticle", player.transform, "zOffset", 10f, "distanceFactor", 0.5f, "rotSpeed", 20f, "multiplePlayerParticles", multiple);
        Add<CameraLook>(cam, "playerParticle", player.transform, "lookSpeed", 1f, "lookStrength", 0.5f, "shakeFactor", 0.1f, "shakeTime", 0.3f, "multiplePlayerParticles", multiple);
    }

    static GameObject Player(string name, float x, int charge, bool multiple)
    {
        GameObject g = Particle(name, "Player", new Vector3(x, 0, 0), null, 0, 0, charge);
        g.layer = 1;
        g.AddComponent<AudioSource>();
        Add<PlayerParticleMovement>(g, "initialForwardSpeed", 10f, "perpSpeed", 5f, "mouseSensitivity", 1f, "maxPerpDistance", 5f, "minPerpDistance", multiple ? 2f : 0f, "rotSpeed", 90f, "multiplePlayerParticles", multiple);
        g.AddComponent<PlayerParticleCollision>();
        Add<PlayerParticleAnimation>(g, "holdTime", 0.2f);
        return g;
    }

    static GameObject Lane(string name, Vector3 position, Transform parent, int color, int shape, int charge, Vector2 offset)
    {
        GameObject g = Particle(name, "Particle", position, parent, color, shape, charge);
        g.AddComponent<ParticleAnimation>();
        g.AddComponent<ParticleCollision>();
        Add<ParticleMovement>(g, "perpSpeed", 4f, "offset", offset, "rotSpeed", 90f);
        return g;
    }

    static GameObject Particle(string name, string tag, Vector3 position, Transform parent, int color, int shape, int charge)
    {
        GameObject g = Body(name, tag, position, parent, 0.5f);
        g.AddComponent<Rigidbody>();
        g.AddComponent<TrailRenderer>();
        Add<ParticleType>(g, "colors", Colors, "shapes", Shapes, "color", color, "shape", shape, "isPlayer", tag == "Player",
            "charged", charge != 0, "charge", charge, "canvas", canvas);
        Spawner(g);
        return g;
    }

    static void Detector(Vector3 position)
    {
        GameObject g = Body("Detector", "Detector", position, null, 6f);
        Add<DetectorCollision>(g, "colors", Colors, "shapes", Shapes, "color", 2, "shape", 2);
        Add<DetectorAnimation>(g, "noCol", black);
    }

    static void End(Vector3 position)
    {
        GameObject g = Body("EndParticle", "EndParticle", position, null, 6f);
        g.GetComponent<Renderer>().material.color = Color.white;
        Bursts(g);
        g.AddComponent<EndParticleCollision>();
        Add<EndParticleAnimation>(g, "noCol", black, "flashTime", 0.25f);
    }

    //a visible piece with a sphere collider; its MeshRenderer comes before any TrailRenderer
    static GameObject Body(string name, string tag, Vector3 position, Transform parent, float radius)
    {
        GameObject g = Make(name, position, parent, tag);
        Add<Collider>(g, "radius", radius);
        g.AddComponent<MeshFilter>();
        Add<MeshRenderer>(g, "material", new Material((Shader)null) { color = black });
        return g;
    }

    static void Bursts(GameObject g)
    {
        g.AddComponent<ParticleAnimation>();
        Spawner(g);
    }

    static VirtualParticleSpawner Spawner(GameObject g)
    {
        return Add<VirtualParticleSpawner>(g, "virtualParticle", virtualParticle.GetComponent<VirtualParticle>(), "virtualParticleNumber", 6f);
    }

    static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.position = position;
        return g;
    }

    static T Add<T>(GameObject g, params object[] fields) where T : Component
    {
        T c = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(c, (string)fields[i], fields[i + 1]);
        }
        return c;
    }

    //fills a serialized field as the scene data would
    public static void Set(Component c, string field, object value)
    {
        FieldInfo f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        f.SetValue(c, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : value);
    }
}
