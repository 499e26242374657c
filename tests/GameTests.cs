/*
 * Plays the game end to end through text commands: the constructor calls Program.Start, and Play
 * feeds commands such as frames, mouse, hold, key and click to Program.Run, whose returned text
 * QuitButton checks. Until repeats single-frame commands until a condition holds, so checks wait
 * on visible state rather than on exact frame counts. Objects are looked up by name in the live
 * scene, and a null lookup is how removal is asserted. The helpers chain, with PassDetector
 * building on Released and SwapWithParticleB, so changing one shifts every test that uses it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

//the engine's state is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does and plays it with the user's commands.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for every test, so each test starts from a fresh Program.Start
    /// in scene 0, the menu.
    /// </summary>
    public GameTests()
    {
        Program.Start();
    }

    /// <summary>
    /// Runs the commands in order and drops what Program.Run returns; tests that need that text
    /// call Program.Run themselves.
    /// </summary>
    static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    /// <summary>
    /// Checks the condition before each step and runs at most 1500 single frames; if it is still
    /// false after that, the final assert fails the test. A condition that is already true runs no
    /// frame at all.
    /// </summary>
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 1500 && !done(); i++)
        {
            Play("frames 1");
        }
        Assert.True(done());
    }

    /// <summary>
    /// Build index of the active scene: 0 is the menu, and 1 and 2 are the experiments that Open
    /// loads.
    /// </summary>
    static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }
    /// <summary>
    /// The null-conditional gives null for a name with no object, which is how tests assert that
    /// something was destroyed.
    /// </summary>
    static Transform Find(string name) { return GameObject.Find(name)?.transform; }
    /// <summary>
    /// Reads the _OutlineColor property of the object's material; it throws if the object is gone.
    /// </summary>
    static Color Outline(string name) { return Find(name).GetComponent<Renderer>().material.GetColor("_OutlineColor"); }
    /// <summary>
    /// Distance from the z axis, ignoring depth: (3, 4, 130) gives 5.
    /// </summary>
    static float Off(Transform t) { return new Vector3(t.position.x, t.position.y).magnitude; }
    /// <summary>
    /// Angle in radians around the z axis, from Atan2(y, x); tests compare two readings to see that
    /// something has turned.
    /// </summary>
    static double Angle(Transform t) { return Math.Atan2(t.position.y, t.position.x); }
    static ParticleType Type(string name) { return Find(name).GetComponent<ParticleType>(); }
    /// <summary>
    /// Single throws unless exactly one MenuButton has a child Text with that label, so labels must
    /// stay unique.
    /// </summary>
    static Transform Button(string text) { return Object.FindObjectsOfType<MenuButton>().Single(b => b.GetComponentInChildren<Text>().text == text).transform; }

    //the menu button's own load, past the lock that the experiment's tests don't need
    static void Open(int level)
    {
        // Loading takes frames, so Until keeps stepping until the build index matches.
        Button("experiment " + level).GetComponent<MenuButton>().LoadLevel();
        Until(() => Scene == level);
    }

    /// <summary>
    /// Opens experiment 1 and waits until Particle B exists, then runs 30 more frames so tests
    /// start with the pieces in play.
    /// </summary>
    static void Released()
    {
        Open(1);
        Until(() => Find("Particle B") != null);
        Play("frames 30");
    }

    /// <summary>
    /// Steers right until the touch with Particle B pauses time, then stops steering; the 20 frames
    /// cover the pause, which TouchingAParticleSwapsTheType shows ends within 16 frames.
    /// </summary>
    static void SwapWithParticleB()
    {
        Play("mouse 1 0");
        Until(() => Time.timeScale == 0);
        Play("mouse 0 0", "frames 20");
    }

    static void PassDetector()
    {
        Released();
        SwapWithParticleB();
        // Steers back left for 36 frames, then holds to speed forward; z 165 is the mark the
        // detector tests also treat as passed.
        Play("mouse -1 0", "frames 36", "mouse 0 0", "hold");
        Until(() => Find("Player").position.z > 165);
    }

    [Fact]
    public void LevelSelect()
    {
        Assert.True(Button("experiment 1").GetComponent<Button>().interactable);
        Assert.False(Button("experiment 2").GetComponent<Button>().interactable);
        Play("hover experiment 1", "frames 30");
        Assert.True(Button("experiment 1").localScale.x > 1.15f);
        Play("leave experiment 1", "frames 60");
        Assert.True(Button("experiment 1").localScale.x < 1.01f);
        // A pointer at x 1900, near the right edge of a 1920-wide screen, slides the Buttons group
        // more than 100 units left.
        Play("point 1900 500", "frames 30");
        Assert.True(Find("Buttons").localPosition.x < -100);
        // A locked button ignores the click: after 100 frames the menu is still active.
        Play("click experiment 2", "frames 100");
        Assert.Equal(0, Scene);
        Play("click experiment 1", "frames 100");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void MenuSceneLife()
    {
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Vector3 camera = Find("Main Camera").position;
        // The first virtual particle appears between frames 25 and 35, drifts more than a unit in
        // the next 60, and all are gone by frame 215; by frame 665 new ones exist.
        Play("frames 25");
        Assert.Empty(Object.FindObjectsOfType<VirtualParticle>());
        Play("frames 10");
        Transform virtualParticle = Object.FindObjectsOfType<VirtualParticle>().First().transform;
        Vector3 burst = virtualParticle.position;
        Play("frames 60");
        Assert.True(Vector3.Distance(burst, virtualParticle.position) > 1);
        Play("frames 120");
        Assert.Empty(Object.FindObjectsOfType<VirtualParticle>());
        Play("frames 450");
        Assert.NotEmpty(Object.FindObjectsOfType<VirtualParticle>());
        // The camera has moved more than 10 units yet stays 40 from (0, 0, 40); the int 1 below is
        // xUnit's decimal precision, not a tolerance, so the distance must round to 40.0: 40.04
        // passes, 40.06 fails.
        Assert.True(Vector3.Distance(camera, Find("Main Camera").position) > 10);
        Assert.Equal(40, Vector3.Distance(new Vector3(0, 0, 40), Find("Main Camera").position), 1);
    }

    [Fact]
    public void QuitButton()
    {
        Play("hover Quit", "frames 30");
        Assert.True(Find("Quit").localScale.x > 1.15f);
        Play("leave Quit", "frames 60");
        Assert.True(Find("Quit").localScale.x < 1.01f);
        // Program.Run returns the host's output, here the quit notice; Program.Start then resets
        // for the Escape check, which quits on the next frame.
        Assert.Equal("quit\n", Program.Run("click Quit"));
        Program.Start();
        Play("key Escape");
        Assert.Equal("quit\n", Program.Run("frames 1"));
    }

    [Fact]
    public void BackgroundMusicStaysAtTheCamera()
    {
        Open(1);
        Play("frames 100");
        // After 100 frames the music object sits within half a unit of the main camera.
        Assert.True(Vector3.Distance(Find("Music").position, Camera.main.transform.position) < 0.5f);
        // Going back to the menu must not leave a second BackgroundMusic behind.
        Play("key Escape", "frames 2");
        Assert.Single(Object.FindObjectsOfType<BackgroundMusic>());
    }

    [Fact]
    public void SteeringIsClampedAndHoldingSpeedsUp()
    {
        Open(1);
        Play("frames 1");
        // Entering an experiment hides and locks the cursor within one frame.
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Play("mouse 0 1", "frames 30");
        // Here the third argument is a float, so it is a tolerance: y must lie within 3 ± 0.2.
        Assert.Equal(3, Find("Player").position.y, 0.2f);
        //the same mouse movement back at twice the frame rate
        Play("mouse 0 -0.5");
        // Sixty 1/120 s frames of -0.5 add up to the 30 units sent upward, and y must come back to
        // 0.
        for (int i = 0; i < 60; i++)
        {
            PlayerLoop.Frame(1 / 120f);
        }
        Assert.Equal(0, Find("Player").position.y, 0.2f);
        // Holding for 60 frames raises the static forwardSpeed to 20 and releasing for 60 drops it
        // back to 10, each to one decimal place.
        Play("mouse 0 0", "hold", "frames 60");
        Assert.Equal(20, PlayerParticleMovement.forwardSpeed, 1);
        Play("release", "frames 60");
        Assert.Equal(10, PlayerParticleMovement.forwardSpeed, 1);
    }

    [Fact]
    public void PlayersStayBetweenMinimumAndMaximumDistance()
    {
        Open(2);
        // Steering right for 60 frames leaves Player A at x -2 and Player B at x 5, to two decimal
        // places.
        Play("mouse 1 0", "frames 60");
        Assert.Equal(-2, Find("Player A").position.x, 2);
        Assert.Equal(5, Find("Player B").position.x, 2);
    }

    [Fact]
    public void CameraFollowsLooksWidensAndShakes()
    {
        Open(1);
        Play("frames 60");
        Transform camera = Find("Main Camera"), player = Find("Player");
        // The camera trails 10 behind the player within 1.5, and a dot product above 0.99 means it
        // looks within about 8 degrees of the player.
        Assert.Equal(player.position.z - 10, camera.position.z, 1.5f);
        Assert.True(Vector3.Dot(camera.forward, (player.position - camera.position).normalized) > 0.99f);
        Play("hold", "frames 30");
        // Holding widens the field of view past 65.
        Assert.True(camera.GetComponent<Camera>().fieldOfView > 65);
        Until(() => Find("ParentParticle") != null);
        // While ParentParticle exists the camera is exactly on the axis; five frames after it
        // disappears, x or y is off zero.
        Assert.Equal(0, Mathf.Abs(camera.position.x) + Mathf.Abs(camera.position.y));
        Until(() => Find("ParentParticle") == null);
        Play("frames 5");
        Assert.NotEqual(0, Mathf.Abs(camera.position.x) + Mathf.Abs(camera.position.y));
    }

    [Fact]
    public void PiecesMove()
    {
        Released();
        Transform player = Find("Player"), particle = Find("Particle A"), antiparticle = Find("Antiparticle"), barrier = Find("Barrier");
        float spin = particle.rotation.eulerAngles.z;
        double orbit = Angle(antiparticle), turn = Angle(barrier);
        Play("frames 60");
        // Precision 0 rounds both to whole numbers, so Particle A keeps the player's depth; y
        // rounds to 4.0, and its z rotation must change.
        Assert.Equal(player.position.z, particle.position.z, 0);
        Assert.Equal(4, particle.position.y, 1);
        Assert.NotEqual(spin, particle.rotation.eulerAngles.z, 1);
        // The antiparticle stays 4.8 to 5.6 off the axis while its angle changes, so it orbits;
        // the barrier holds z 130 and radius 3.5 but turns.
        Assert.InRange(Off(antiparticle), 4.8f, 5.6f);
        Assert.NotEqual(orbit, Angle(antiparticle), 1);
        Assert.Equal(130, barrier.position.z, 2);
        Assert.Equal(3.5f, Off(barrier), 2);
        Assert.NotEqual(turn, Angle(barrier), 1);
    }

    [Fact]
    public void TouchingAParticleSwapsTheType()
    {
        Released();
        Play("mouse 1 0");
        Until(() => Time.timeScale == 0);
        // While time is paused both outlines are white and virtual particles are shown.
        Assert.Equal(Color.white, Outline("Player"));
        Assert.Equal(Color.white, Outline("Particle B"));
        Assert.NotEmpty(Object.FindObjectsOfType<VirtualParticle>());
        Play("mouse 0 0", "frames 6");
        // Time is still paused 6 frames after steering stops and running again 10 frames later.
        Assert.Equal(0, Time.timeScale);
        Play("frames 10");
        Assert.Equal(1, Time.timeScale);
        // The swap removes Particle B and makes the player an uncharged Yellow Circle with the
        // matching outline colour and mesh.
        Assert.Null(Find("Particle B"));
        Assert.Equal(ParticleType.Col.Yellow, Type("Player").CurrentColor);
        Assert.Equal(ParticleType.Shape.Circle, Type("Player").CurrentShape);
        Assert.Equal(Scenes.Colors[2], Outline("Player"));
        Assert.Equal("Circle", Find("Player").GetComponent<MeshFilter>().mesh.name);
        Assert.Equal(0, Type("Player").Charge);
    }

    //player Red Triangle and particle B Blue Square by the scene; each case sets the player's own
    [Theory]
    [InlineData(ParticleType.Col.Blue, ParticleType.Shape.Triangle, ParticleType.Col.Blue, ParticleType.Shape.Circle)]
    [InlineData(ParticleType.Col.Red, ParticleType.Shape.Square, ParticleType.Col.Yellow, ParticleType.Shape.Square)]
    [InlineData(ParticleType.Col.Yellow, ParticleType.Shape.Circle, ParticleType.Col.Red, ParticleType.Shape.Triangle)]
    public void SwapTakesTheThirdValueWhereTheyDiffer(ParticleType.Col color, ParticleType.Shape shape, ParticleType.Col newColor, ParticleType.Shape newShape)
    {
        // Where colour or shape match the value stays, and where they differ it becomes the third:
        // Blue Triangle meets Blue Square, keeping Blue and turning Triangle and Square into
        // Circle; Red with Blue gives Yellow, Yellow with Blue gives Red, Circle with Square gives
        // Triangle.
        Open(1);
        // Set before Particle B appears, so the swap uses the changed type.
        Scenes.Set(Type("Player"), "color", color);
        Scenes.Set(Type("Player"), "shape", shape);
        Until(() => Find("Particle B") != null);
        Play("frames 30");
        SwapWithParticleB();
        Assert.Equal(newColor, Type("Player").CurrentColor);
        Assert.Equal(newShape, Type("Player").CurrentShape);
    }

    [Fact]
    public void ChargeSignsFollowTheirParticlesAndSwapsUpdateThem()
    {
        Open(2);
        Play("frames 1");
        // A ChargeText belongs to the object it sits 3 up and 3 right of, within 0.01; Single
        // throws if none or several match.
        Func<string, string> sign = name => Object.FindObjectsOfType<ChargeText>()
            .Single(c => Vector3.Distance(c.transform.position, Find(name).position + new Vector3(3, 3, 0)) < 0.01f).GetComponentInChildren<Text>().text;
        Assert.Equal("+", sign("Player A"));
        Assert.Equal("-", sign("Player B"));
        Assert.Equal("-", sign("Particle A"));
        // After steering left, Particle A is gone and Player A carries no charge, shown by an
        // empty sign, and three signs remain.
        Play("mouse -1 0", "frames 30", "mouse 0 0", "frames 20");
        Assert.Equal(0, Type("Player A").Charge);
        Assert.Equal("", sign("Player A"));
        Assert.Null(Find("Particle A"));
        Assert.Equal(3, Object.FindObjectsOfType<ChargeText>().Length);
    }

    [Fact]
    public void MatchingParticleIsGreyedUntilTheyDiffer()
    {
        Released();
        // Particle A starts greyed with a 0.3 grey outline.
        Assert.Equal(new Color(.3f, .3f, .3f), Outline("Particle A"));
        // Steering up for 48 frames, toward Particle A's height of about 4, neither pauses time
        // nor changes the player's colour.
        Play("mouse 0 1", "frames 48", "mouse 0 0", "frames 10");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(ParticleType.Col.Red, Type("Player").CurrentColor);
        // Going back down and swapping with Particle B makes the types differ, so Particle A gets
        // its normal outline, Scenes.Colors[0], and layer 0 (Default).
        Play("mouse 0 -1", "frames 48");
        SwapWithParticleB();
        Assert.Equal(Scenes.Colors[0], Outline("Particle A"));
        Assert.Equal(0, Find("Particle A").gameObject.layer);
    }

    [Fact]
    public void AntiparticleEndsTheRunAndKeysRestart()
    {
        Released();
        // Steering up for 60 frames runs the player into the antiparticle; the player is removed,
        // and one frame later the antiparticle too.
        Play("mouse 0 1", "frames 60", "mouse 0 0");
        Until(() => Find("Player") == null);
        Play("frames 1");
        Assert.Null(Find("Antiparticle"));
        // The run restarts in scene 1; after 60 more frames R puts the player back at z 0, rounded
        // to a whole number, and Escape returns to the menu in one frame.
        Until(() => Find("Player") != null);
        Assert.Equal(1, Scene);
        Play("frames 60", "key R", "frames 1");
        Assert.Equal(0, Find("Player").position.z, 0);
        Play("key Escape", "frames 1");
        Assert.Equal(0, Scene);
    }

    //experiment 1's player is an uncharged Red Triangle; each case sets the detector's colour and shape
    [Theory]
    [InlineData(0, 0, true)]
    [InlineData(1, 0, false)]
    [InlineData(0, 1, false)]
    public void DetectorPassesOnlyTheSameColourAndShape(int color, int shape, bool passes)
    {
        Open(1);
        Scenes.Set(Find("Detector").GetComponent<DetectorCollision>(), "color", color);
        Scenes.Set(Find("Detector").GetComponent<DetectorCollision>(), "shape", shape);
        Play("hold");
        // The wait ends either way, on removal or past z 165, so a rejected player ends the case
        // early; passing means the player still exists.
        Until(() => Find("Player") == null || Find("Player").position.z > 165);
        Assert.Equal(passes, Find("Player") != null);
    }

    [Fact]
    public void ChargedPlayerFailsTheDetectorAndTakesItsPartner()
    {
        Open(2);
        Scenes.Set(Type("Player B"), "color", ParticleType.Col.Yellow);
        Scenes.Set(Type("Player B"), "shape", ParticleType.Shape.Circle);
        Play("frames 1");
        // Detector fill colour before the run, compared once the player has steered left and is
        // holding forward.
        Color fill = Find("Detector").GetComponent<Renderer>().material.color;
        Play("mouse -1 0", "frames 30", "mouse 0 0", "hold");
        Assert.NotEqual(fill, Find("Detector").GetComponent<Renderer>().material.color);
        // When Player B is removed, its partner Player A goes with it.
        Until(() => Find("Player B") == null);
        Assert.Null(Find("Player A"));
    }

    [Fact]
    public void StrayParticlesBurstOnTheDetector()
    {
        // By the time the player is past z 165, Particle A and the antiparticle have been removed
        // while the player remains.
        PassDetector();
        Assert.Null(Find("Particle A"));
        Assert.Null(Find("Antiparticle"));
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void EndParticleFinishesTheExperiment()
    {
        PassDetector();
        // The EndParticle's colour changes within 15 frames of passing the detector.
        Color flash = Find("EndParticle").GetComponent<Renderer>().material.color;
        Play("frames 15");
        Assert.NotEqual(flash, Find("EndParticle").GetComponent<Renderer>().material.color);
        // Once the player is gone the EndParticle is hidden, the camera rotates around, and
        // HighestLevel is saved as 2.
        Until(() => Find("Player") == null);
        Assert.False(Find("EndParticle").GetComponent<Renderer>().enabled);
        Assert.True(Camera.main.GetComponent<CameraMovement>().RotatingAround);
        Assert.Equal(2, PlayerPrefs.GetInt("HighestLevel"));
        // Over 90 frames the camera stays between the starting distance and one unit more from the
        // EndParticle.
        float orbit = Vector3.Distance(Camera.main.transform.position, Find("EndParticle").position);
        Play("frames 90");
        Assert.InRange(Vector3.Distance(Camera.main.transform.position, Find("EndParticle").position), orbit, orbit + 1);
        // Scene 1 is still active 170 frames after the player went; Until then waits for
        // experiment 2.
        Play("frames 80");
        Assert.Equal(1, Scene);
        Until(() => Scene == 2);
        // Steering left, then right, then holding carries experiment 2 to its end, which returns
        // to the menu with experiment 2 unlocked.
        Play("mouse -1 0", "frames 30", "mouse 1 0", "frames 60", "mouse 0 0", "hold");
        Until(() => Scene == 0);
        Play("frames 1");
        Assert.True(Button("experiment 2").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ParentParticleReleasesItsChildrenAtThePlayer()
    {
        Open(1);
        Assert.Null(Find("ParentParticle"));
        // ParentParticle appears when the player is 13 to 15 along z and grows past scale 2 within
        // 10 frames.
        Until(() => Find("ParentParticle") != null);
        Assert.InRange(Find("Player").position.z, 13, 15);
        Play("frames 10");
        Assert.True(Find("ParentParticle").localScale.x > 2);
        // When it goes, Particle A sits at the player's depth, the antiparticle exists, and the
        // player's collider is off for under 30 frames.
        Until(() => Find("ParentParticle") == null);
        Assert.Equal(Find("Player").position.z, Find("Particle A").position.z, 0);
        Assert.NotNull(Find("Antiparticle"));
        Assert.False(Find("Player").GetComponent<Collider>().enabled);
        Play("frames 30");
        Assert.True(Find("Player").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void DitherEasesAndFades()
    {
        Assert.Equal(1920, Screen.width);
        Assert.Equal(1080, Screen.height);
        // Shader.Find here needs a .shader file in the program's folder that declares this name.
        Assert.NotNull(Shader.Find("Hidden/DitherShader"));
        Play("frames 60");
        // Graphics.lastMaterial is the material of the last Blit; after 60 frames its strength has
        // eased to 0.1 at two decimal places.
        Assert.Equal(0.1f, Graphics.lastMaterial.GetFloat("_DitherStrength"), 2);
        // Clicking experiment 1 raises the strength above 0.11 while the menu is still shown,
        // before Until sees scene 1 load.
        Play("click experiment 1", "frames 20");
        Assert.Equal(0, Scene);
        Assert.True(Graphics.lastMaterial.GetFloat("_DitherStrength") > 0.11f);
        Until(() => Scene == 1);
    }
}
