// The start: does the engine's part for the scripts on the stand-in. It builds the scenes in code,
// then plays them from typed commands (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Maps the word that starts a contact command to the 2D message Host.Contact sends to both
    /// objects. For example, "hit" sends OnCollisionEnter2D.
    /// </summary>
    private static readonly Dictionary<string, string> contacts = new Dictionary<string, string>
    {
        { "enter", "OnTriggerEnter2D" },
        { "exit", "OnTriggerExit2D" },
        { "hit", "OnCollisionEnter2D" },
        { "stay", "OnCollisionStay2D" },
        { "part", "OnCollisionExit2D" },
    };

    /// <summary>
    /// Set by the quitting handler, which ends the read loop in Main after the current command.
    /// </summary>
    private static bool quit;

    /// <summary>
    /// The order of registration sets the build indices: MainMenu 0, Level 1, Winner 2. Start
    /// depends on this, because it loads index 0.
    /// </summary>
    static Program()
    {
        SceneManager.AddToBuild("MainMenu", MainMenuScene);
        SceneManager.AddToBuild("Level", LevelScene);
        SceneManager.AddToBuild("Winner", WinnerScene);
    }

    public static void Main()
    {
        // This prints on every load, including the first one made by Start.
        SceneManager.sceneLoaded += scene => Console.WriteLine("scene " + scene.name);
        Application.quitting += () =>
        {
            Console.WriteLine("quit");
            quit = true;
        };
        // Start must run before the loop so that the menu exists when the first command is read.
        Start();
        string line;
        // Reading stops on quit or at the end of input, when ReadLine returns null.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// Loads scene 0 with no input held.
    /// </summary>
    public static void Start()
    {
        Input.ResetInputAxes();
        // This is called outside any frame, so the menu is built immediately.
        SceneManager.LoadScene(0);
    }

    public static void Execute(string line)
    {
        // Runs of spaces split as one, and a blank line gives no words. That leaves the command as
        // "", which matches no branch and is reported as unreadable.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        float value;
        GameObject a, b;
        // The invariant culture makes "0.5" parse the same way under any locale. An axis keeps its
        // value until it is set again.
        if (command == "input" && words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            Input.SetAxis(words[1], value);
        }
        else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            // Frames of 0.02 s until that much time has passed, at least one.
            for (int frames = Math.Max(1, (int)Math.Ceiling(Math.Round(value / 0.02, 6))); frames > 0; frames--)
            {
                // Rounding first removes the binary noise in the division: 0.1 gives 5 frames,
                // 0.03 gives 1.5 and so 2 frames, and 0 still gives 1.
                Host.Frame(0.02f);
            }
        }
        else if (contacts.ContainsKey(command) && words.Length == 3)
        {
            // Because of the short-circuit, when the first name is missing only that name is
            // reported.
            if (Found(words[1], out a) && Found(words[2], out b))
            {
                Host.Contact(contacts[command], a, b);
            }
        }
        else if (command == "click" && words.Length == 3)
        {
            if (Found(words[1], out a))
            {
                // Calls the named public method with no arguments on each script of the object.
                // Scripts without such a method are skipped.
                foreach (MonoBehaviour script in a.GetComponents<MonoBehaviour>())
                {
                    script.GetType().GetMethod(words[2])?.Invoke(script, null);
                }
            }
        }
        else if (command == "show" && words.Length == 2)
        {
            if (Found(words[1], out a))
            {
                Console.WriteLine(Show(a));
            }
        }
        else
        {
            // A known command with the wrong number of words, or a number that does not parse,
            // also lands here.
            Console.WriteLine("can't read: " + line);
        }
    }

    private static bool Found(string name, out GameObject found)
    {
        found = Host.Find(name);
        if (found == null)
        {
            Console.WriteLine("no object " + name + " in scene " + SceneManager.GetActiveScene().name);
        }
        return found != null;
    }

    /// <summary>
    /// Builds one line with name, activity and transform, then body, collider, audio and animator
    /// values, each part only when the object has that component.
    /// </summary>
    private static string Show(GameObject shown)
    {
        Transform transform = shown.transform;
        string line = shown.name + " active=" + shown.activeSelf + " position=" + transform.position
            + " rotation=" + transform.eulerAngles + " scale=" + transform.localScale;
        Rigidbody2D body = shown.GetComponent<Rigidbody2D>();
        if (body != null)
        {
            line += " velocity=" + body.velocity + " body=" + body.bodyType + " constraints=" + body.constraints;
        }
        Collider2D collider = shown.GetComponent<Collider2D>();
        if (collider != null)
        {
            line += " trigger=" + collider.isTrigger;
        }
        AudioSource audio = shown.GetComponent<AudioSource>();
        if (audio != null)
        {
            line += " playing=" + audio.isPlaying;
        }
        Animator animator = shown.GetComponent<Animator>();
        // Without an Animator the empty array leaves nothing to add.
        foreach (KeyValuePair<string, bool> setBool in animator != null ? animator.setBools : new KeyValuePair<string, bool>[0])
        {
            line += " " + setBool.Key + "=" + setBool.Value;
        }
        return line;
    }

    /// <summary>
    /// An object of the scene being built; with trigger null it has no collider, else a BoxCollider2D
    /// that is a trigger or solid.
    /// </summary>
    private static GameObject Make(string name, string tag = "Untagged", bool? trigger = null, bool active = true)
    {
        GameObject made = new GameObject(name) { tag = tag };
        if (trigger != null)
        {
            // A trigger reports OnTrigger contacts, while a solid collider is used with the
            // collision commands.
            made.AddComponent<BoxCollider2D>().isTrigger = trigger.Value;
        }
        // The collider is added before deactivating, so hidden objects such as BrotherLift already
        // carry theirs for when they are shown.
        made.SetActive(active);
        return made;
    }

    private static void MainMenuScene()
    {
        Make("Menu").AddComponent<MainMenu>().sceneToLoad = "Level";
    }

    /// <summary>
    /// Host.Find returns the first object with a given name, so every name in this scene is unique.
    /// </summary>
    private static void LevelScene()
    {
        GameObject managerObject = Make("LevelManager");
        LevelManager manager = managerObject.AddComponent<LevelManager>();
        manager.levelMusic = managerObject.AddComponent<AudioSource>();
        // The music starts out playing so that stopping it at game over can be seen.
        manager.levelMusic.isPlaying = true;
        manager.speechBubble = Make("SpeechBubble", active: false);
        manager.gameOverScreen = Make("GameOverScreen", active: false);
        manager.gameOverScreen.AddComponent<GameOver>().gameOverAnimationTimer = 2f;

        // The lift is hidden and solid, and tagged Surface so the sister can land on it.
        MakePlayer("Brother", Player.PlayerToControl.Brother).personalAction = Make("BrotherLift", "Surface", false, false);
        MakePlayer("Sister", Player.PlayerToControl.Sister);
        GameObject brotherMover = Make("BrotherMover");
        brotherMover.AddComponent<BrotherPlayer>();
        brotherMover.AddComponent<Rigidbody2D>();
        GameObject sisterMover = Make("SisterMover");
        sisterMover.AddComponent<SisterPlayer>();
        sisterMover.AddComponent<Rigidbody2D>();
        Make("Ground", "Ground", false);
        // The ladder is a trigger, which gives the enter and exit contacts used for climbing.
        Make("Ladder", "ClimbingSurface", true);

        GameObject box = Make("Box", trigger: false);
        box.AddComponent<BoxToPush>().pushingSpeed = 2f;
        box.AddComponent<Rigidbody2D>();
        GameObject vase = Make("Vase", trigger: true);
        vase.AddComponent<Vase>().wobblingTime = 2f;
        vase.AddComponent<Animator>();
        ToasterCordActivator cord = Make("ToasterCord", trigger: true).AddComponent<ToasterCordActivator>();
        // The cord stays hidden until the toaster pops. Like the ladder, it is a climbable
        // trigger.
        cord.climbableObject = Make("Cord", "ClimbingSurface", true, false);
        cord.toaster1 = Make("Toaster");
        cord.toaster2 = Make("ToasterPopped", active: false);
        PaperTowelRoller roller = Make("PaperTowelRoller", trigger: true).AddComponent<PaperTowelRoller>();
        roller.rollTime = 3f;
        roller.paperTowelRamp = Make("PaperTowelRamp", "Surface", false, false);
        FlippingPlatform platform = Make("FlippingPlatform", trigger: false).AddComponent<FlippingPlatform>();
        // These two targets are what the tests read back once the sister has hit the platform.
        platform.positionToMoveTo = new Vector3(4f, 1f, 0f);
        platform.rotationToMoveTo = new Vector3(0f, 0f, 180f);
        CameraPositionChanger cameraChanger = Make("CameraTrigger", trigger: true).AddComponent<CameraPositionChanger>();
        cameraChanger.camera = Make("Camera");
        // The camera starts at z -10, and the trigger moves it to x 10 at the same depth.
        cameraChanger.camera.transform.position = new Vector3(0f, 0f, -10f);
        cameraChanger.positionToMoveTo = new Vector3(10f, 0f, -10f);
        Make("GameOverArea", trigger: true).AddComponent<GameOverArea>();
        Make("LevelExit", trigger: true).AddComponent<LevelExit>().sceneToLoad = "Winner";
    }

    private static Player MakePlayer(string name, Player.PlayerToControl playerToControl)
    {
        // Each player's tag equals its name and it has a solid collider. The tests expect speed 3
        // and jumpPower 5 as velocities.
        GameObject made = Make(name, name, false);
        Player player = made.AddComponent<Player>();
        player.playerToControl = playerToControl;
        player.speed = 3f;
        player.jumpPower = 5f;
        made.AddComponent<Rigidbody2D>();
        made.AddComponent<Animator>();
        return player;
    }

    private static void WinnerScene()
    {
        Make("Winner").AddComponent<GameOverWinner>();
    }
}
