/*
 * Main can set SystemInfo.deviceModel from a --device argument, loads the scene through Start,
 * then passes each line of standard input to Run until input ends or Quit is set. Execute keys a
 * command by its first word and argument count. It delivers the command to the scripts as a click,
 * touch, contact, network change or wait, and mostly advances one frame afterwards. Run detects a
 * scene reload by the Player object changing. Show prints what the scripts have produced.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the scene, runs the frames, and turns typed commands into what Unity's
/// input, UI and physics would deliver. Every result comes from the game's scripts.
/// </summary>
public static class Program
{
    /// <summary>
    /// Checked before each input line is read; set by the quit command or by Application.quitting.
    /// </summary>
    public static bool Quit;

    /// <summary>
    /// The show command lists, in this order, those names that GameObject.Find returns at that
    /// moment.
    /// </summary>
    static readonly string[] Shown = { "StartPanel", "Hints", "PlayModePanel", "GameOverPanel", "PausedPanel",
        "WatchVideo", "Loading", "LowCoinAlertPanel", "WatchVideoBtnAtStart", "loadingPanelAtStart", "ExitAlertPanel",
        "ControlPanel", "ButtonControlPanel", "LoadGameButton", "SoundButtonOffImage", "TapToFireText",
        "PlayerRenderer", "Shield", "DoubleCoinParticle" };

    static Program()
    {
        // Subscribed once, in the static constructor, so reloading the scene adds no second
        // handler.
        Application.quitting += () => Quit = true;
    }

    public static void Main(string[] args)
    {
        // The flag counts only when a value follows it: with --device X, deviceModel becomes X,
        // and a trailing --device is ignored.
        int device = Array.IndexOf(args, "--device");
        if (device >= 0 && device + 1 < args.Length)
        {
            SystemInfo.deviceModel = args[device + 1];
        }
        Start();
        string line;
        // Ends when Quit is set or standard input is exhausted, because ReadLine returns null.
        while (!Quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Loads the scene and runs its first frame, so that what is shown is what the scripts set.
    /// </summary>
    public static void Start()
    {
        Engine.Load(GameScene.Build);
        Engine.Frame();
    }

    /// <summary>
    /// Runs one typed command; an input, click or contact is followed by the frame that carries it,
    /// and a scene reloaded in the last frame gets its first frame too.
    /// </summary>
    public static void Run(string line)
    {
        // A reload in Engine.Frame builds a new Player object, so a different reference means the
        // scene was rebuilt. The extra frame then gives the new scene its first Update, since Load
        // has already sent Awake and Start.
        GameObject player = GameObject.Find("Player");
        Execute(line);
        if (GameObject.Find("Player") != player)
        {
            Engine.Frame();
        }
    }

    static void Execute(string line)
    {
        // Runs of spaces give no empty words, so "wait  2" still counts one argument.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] number = new float[word.Length];
        for (int i = 1; i < word.Length; i++)
        {
            // The invariant culture makes "0.5" parse in any locale; a word that fails to parse
            // leaves 0, and slot 0, the command word, is never parsed.
            float.TryParse(word[i], NumberStyles.Float, CultureInfo.InvariantCulture, out number[i]);
        }
        // Name and count are matched together: "swipe 10 20 30 40" becomes "swipe 4", and the same
        // name with another count falls to the default.
        switch (word.Length == 0 ? "" : word[0] + " " + (word.Length - 1))
        {
            case "": return;
            case "click 2": Click(word[1], word[2]); break;
            case "wait 1":
                // Seconds become whole frames: 1 gives 60, 0.01 gives round(0.6) = 1, and zero or
                // a negative value gives none.
                for (int frame = (int)Math.Round(number[1] / Engine.FrameTime); frame > 0; frame--)
                {
                    Engine.Frame();
                }
                return;
            // Swipe runs its own two frames, so tap and swipe return instead of reaching the
            // trailing frame.
            case "tap 2": Swipe(number[1], number[2], number[1], number[2]); return;
            case "swipe 4": Swipe(number[1], number[2], number[3], number[4]); return;
            case "touch 1": Contact("OnTriggerEnter", word[1], true); break;
            case "crash 0": Contact("OnCollisionEnter", "Untagged", false); break;
            case "hit 0":
                // Only the first object with the Bullet tag is used, and the obstacle is messaged
                // directly.
                GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
                GameObject obstacle = GameObject.Find("Obstacle");
                if (bullets.Length == 0 || obstacle == null)
                {
                    Console.WriteLine("cannot hit: no bullet in flight or no obstacle ahead");
                    return;
                }
                obstacle.SendMessage("OnTriggerEnter", bullets[0].GetComponent<Collider>());
                break;
            case "online 0": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
            case "offline 0": Application.internetReachability = NetworkReachability.NotReachable; break;
            case "show 0": Show(); return;
            case "quit 0": Quit = true; return;
            default: Console.WriteLine("cannot take: " + line); return;
        }
        // Clicks, contacts, hits and network changes reach the scripts between frames; this frame
        // plays out their effects.
        Engine.Frame();
    }

    /// <summary>
    /// Calls the first public parameterless instance method of this name found on the object's
    /// scripts, in component order. Only one script is called even if several have the method. An
    /// exception thrown inside it goes to standard error, and play goes on.
    /// </summary>
    static void Click(string objectName, string methodName)
    {
        GameObject target = GameObject.Find(objectName);
        foreach (MonoBehaviour script in target == null ? new MonoBehaviour[0] : target.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            if (method != null)
            {
                try
                {
                    method.Invoke(script, null);
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine(e.InnerException);
                }
                return;
            }
        }
        Console.WriteLine("cannot click: no public " + methodName + " on an active " + objectName);
    }

    /// <summary>
    /// Touch 0 begins at the first point and ends at the last, one frame later.
    /// </summary>
    static void Swipe(float x1, float y1, float x2, float y2)
    {
        // Engine.Frame empties Input.touches at the end of every frame, so the scripts see Began
        // in one frame and Ended in the next; "tap 100 200" puts both at (100, 200).
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(x1, y1) } };
        Engine.Frame();
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(x2, y2) } };
        Engine.Frame();
    }

    /// <summary>
    /// The player meets an object of that tag placed where it stands: a trigger or a solid body.
    /// </summary>
    static void Contact(string message, string tag, bool trigger)
    {
        // The object is created where the player stands and left in the scene. A trigger contact
        // passes its Collider, and a solid one wraps it in a Collision.
        GameObject player = GameObject.Find("Player");
        GameObject other = new GameObject(tag) { tag = tag };
        other.transform.position = player.transform.position;
        other.AddComponent<BoxCollider>().isTrigger = trigger;
        player.SendMessage(message, trigger ? other.GetComponent<Collider>() : new Collision(other));
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static void Show()
    {
        PlayerMovement player = GameObject.Find("Player").GetComponent<PlayerMovement>();
        // Array.FindAll keeps the order of Shown.
        Console.WriteLine("shown: " + string.Join(" ", Array.FindAll(Shown, name => GameObject.Find(name) != null)));
        Console.WriteLine("coins " + Text("Coins") + ", distance " + Text("Distance") + ", start panel coins "
            + Text("StartPanelCoins") + ", best distance " + Text("StartPanelBestDistance") + ", game over total "
            + Text("TotalScoreValueGameOverPanel"));
        Console.WriteLine("music " + (GameObject.Find("Music").GetComponent<AudioSource>().isPlaying ? "playing" : "stopped")
            + ", turnRight " + UIGameControllerScript.turnRight + ", turnLeft " + UIGameControllerScript.turnLeft
            + ", timeScale " + Time.timeScale);
        // The angles come from eulerAngles, so they read from 0 to 360, printed with one decimal
        // in the invariant culture.
        Console.WriteLine("player at " + player.transform.position + ", speed " + player.moveSpeed + ", pipe angle "
            + GameObject.Find("Pipe").transform.eulerAngles.z.ToString("F1", CultureInfo.InvariantCulture) + ", wheel angle "
            + GameObject.Find("Wheel").transform.eulerAngles.z.ToString("F1", CultureInfo.InvariantCulture)
            + ", bullets in flight " + GameObject.FindGameObjectsWithTag("Bullet").Length);
    }
}
