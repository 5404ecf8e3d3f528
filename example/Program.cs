// The start: does the Unity player's part. It builds the game's four scenes in code, loads Intro, then
// turns typed commands, one a line, into frames and mouse and key input until the end of input or the quit.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

const string usage = "usage: click X Y | drag X1 Y1 X2 Y2 | key | wait SECONDS | load SCENE | show";
// Lets float parsing take a dot as the decimal point and makes Show print 0.5, whatever the
// machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

// Each builder only creates objects; SceneManager.LoadPending runs it after destroying the objects
// not kept, then sends Awake to all.
SceneManager.scenes["Intro"] = () =>
{
    GameObject intro = Make("Intro", 0, 0);
    intro.AddComponent<MovieSequenceHandler>().audioSource = Sound(intro, "intro", 3, true);
};
SceneManager.scenes["MainMenu"] = () =>
{
    Music();
    // At world (0, 0.5) the button covers screen pixels 350 to 450 across and 300 to 400 up, so
    // 'click 400 350' hits its centre.
    Button("Play", 0, 0.5f).AddComponent<SceneChanger>().destinationScene = "Puzzle";
    Button("Quit", 0, -1).AddComponent<ApplicationQuitter>();
};
SceneManager.scenes["Puzzle"] = () =>
{
    Make("BoxCollection", 0, 0).AddComponent<BoxCollection>();
    // Sockets above, squares below; squares come later, so they are on top where both hold the cursor.
    for (int id = 1; id <= 3; id++)
    {
        // x = 2 * id - 4 puts ids 1, 2 and 3 at world x -2, 0 and 2, screen x 200, 400 and 600; y
        // 1.5 is screen y 450.
        GameObject socket = Make("Socket" + id, 2 * id - 4, 1.5f);
        socket.AddComponent<BoxSocket>().ID = id;
        socket.AddComponent<BoxSlotting>();
        socket.AddComponent<BoxCollider2D>();
    }
    for (int id = 1; id <= 3; id++)
    {
        GameObject square = Make("Square" + id, 2 * id - 4, -1.5f);
        square.AddComponent<BoxSquare>().ID = id;
        square.AddComponent<BoxDragging>();
        square.AddComponent<BoxCollider2D>();
    }
    GameObject win = Make("Win", 0, 0);
    WinScenario winScenario = win.AddComponent<WinScenario>();
    winScenario.winSound = Sound(win, "win", 2, false);
    winScenario.spriteRenderer = win.AddComponent<SpriteRenderer>();
    winScenario.particle = win.AddComponent<ParticleSystem>();
    GameObject lose = Make("Lose", 0, 0);
    lose.AddComponent<LooseScenario>().looseSound = Sound(lose, "lose", 2, false);
    Make("Timer", 0, 0).AddComponent<Timer>();
    GameObject touch = Make("Touch", 0, 0);
    TouchScreenScript touchScreen = touch.AddComponent<TouchScreenScript>();
    touchScreen.audioSource = touch.AddComponent<AudioSource>();
    touchScreen.sound = new AudioClip("tap", 0.2f);
    Music();
    Button("Back", -3.5f, 2.5f).AddComponent<SceneChanger>().destinationScene = "MainMenu";
};
SceneManager.scenes["PauseTest"] = () =>
{
    Timer timer = Make("Timer", 0, 0).AddComponent<Timer>();
    GameObject tester = Make("PauseTester", 0, 0);
    PauseTester pauseTester = tester.AddComponent<PauseTester>();
    pauseTester.timer = timer;
    pauseTester.text = tester.AddComponent<Text>();
};

// Load runs two frames, so the intro's sound is printed before the first command is read.
Load("Intro");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float[] numbers = words.Skip(1).Select(w => float.TryParse(w, out float n) ? n : float.NaN).ToArray();
    // Each word after the first becomes a number, NaN where it does not parse; load is let through
    // since its word is a scene name. On an empty line nothing is NaN, so words[0] is never read.
    if (numbers.Any(float.IsNaN) && words[0] != "load")
    {
        Console.WriteLine(usage);
        continue;
    }
    // The word count is matched too, so 'click 1' falls to the default, as does an empty line's
    // (null, 0).
    switch ((words.FirstOrDefault(), words.Length))
    {
        case ("click", 3):
            Press(numbers[0], numbers[1]);
            Release();
            break;
        case ("drag", 5):
            Press(numbers[0], numbers[1]);
            // Ten frames of OnMouseDrag along a straight line, step / 10 of the way each: for drag
            // 230 160 330 260, step 5 puts the cursor at 280,210 and step 10 at the end point,
            // where Release lets go.
            for (int step = 1; step <= 10; step++)
            {
                Input.mousePosition = new Vector3(numbers[0] + (numbers[2] - numbers[0]) * step / 10,
                    numbers[1] + (numbers[3] - numbers[1]) * step / 10, 0);
                Engine.Frame();
            }
            Release();
            break;
        case ("key", 1):
            Input.keyPressed = true;
            Engine.Frame();
            break;
        case ("wait", 2):
            // Measured in real time, not scaled time, so frames keep running while Time.timeScale
            // is 0; each frame sleeps at least 25 ms, so wait 1 runs no more than about 40 frames.
            Stopwatch waited = Stopwatch.StartNew();
            while (!Engine.quit && waited.Elapsed.TotalSeconds < numbers[0])
            {
                Engine.Frame();
            }
            break;
        case ("load", 2):
            Load(words[1]);
            break;
        case ("show", 1):
            Show();
            break;
        default:
            Console.WriteLine(usage);
            break;
    }
}

/// Each object: name, screen position in pixels, layer, parent, and its sprite colour, text and sound.
void Show()
{
    Console.WriteLine($"--- {SceneManager.loadedScene}, timeScale {Time.timeScale}");
    // Each GameObject got one Transform when made, so this lists every live object once, in the
    // order made.
    foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
    {
        GameObject gameObject = transform.gameObject;
        // World (0, 0) shows as 400,300, and each world unit is 100 pixels.
        Vector3 position = Camera.main.WorldToScreenPoint(transform.position);
        string shown = $"{gameObject.name} {position.x:0},{position.y:0} layer {gameObject.layer}";
        if (transform.parent != null)
        {
            shown += " in " + transform.parent.gameObject.name;
        }
        if (gameObject.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
        {
            Color c = sprite.color;
            shown += $" colour {c.r:0.##},{c.g:0.##},{c.b:0.##},{c.a:0.##}";
        }
        if (gameObject.GetComponent<Text>() is Text text)
        {
            shown += " text " + text.text;
        }
        if (gameObject.GetComponent<AudioSource>() is AudioSource audio)
        {
            shown += (audio.isPlaying ? " playing" : " silent") + (audio.mute ? " muted" : "");
        }
        Console.WriteLine(shown);
    }
}

/// Runs the frame that loads the scene and the scene's first, so that what it plays on load is heard.
void Load(string scene)
{
    // Only marks the scene pending; the first frame ends by building it and sending Awake, which
    // starts playOnAwake sounds after that frame printed its sounds, so the second frame prints
    // them.
    Application.LoadLevel(scene);
    Engine.Frame();
    Engine.Frame();
}

void Press(float x, float y)
{
    // The frame sees the button down only if it was up at the end of the last frame, so Press
    // after Press sends OnMouseDrag, not OnMouseDown.
    Input.mousePosition = new Vector3(x, y, 0);
    Input.mouseHeld = true;
    Engine.Frame();
}

void Release()
{
    // This frame sends OnMouseUp to the object picked at the press, wherever the cursor now is.
    Input.mouseHeld = false;
    Engine.Frame();
}

GameObject Make(string name, float x, float y)
{
    // The constructor registers the object with the engine and gives it its Transform; z stays 0
    // for all, so the cursor picks the later of overlapping objects.
    GameObject gameObject = new GameObject(name);
    gameObject.transform.position = new Vector3(x, y, 0);
    return gameObject;
}

/// A clickable 1 x 1 sprite.
GameObject Button(string name, float x, float y)
{
    GameObject button = Make(name, x, y);
    button.AddComponent<SpriteRenderer>();
    button.AddComponent<BoxCollider2D>();
    return button;
}

/// An audio source with a blank placeholder clip of that many seconds.
AudioSource Sound(GameObject gameObject, string clip, float seconds, bool onLoad)
{
    AudioSource source = gameObject.AddComponent<AudioSource>();
    source.clip = new AudioClip(clip, seconds);
    // With onLoad set the source plays when LoadPending sends Awake; otherwise only a script's
    // call starts it.
    source.playOnAwake = onLoad;
    return source;
}

/// The scene's AmbientAudioState copy, and its music, played on load, on the button that toggles it.
void Music()
{
    Make("AmbientAudioState", 0, 0).AddComponent<AmbientAudioState>();
    GameObject music = Button("Music", 3.5f, 2.5f);
    PlayStopMusic toggle = music.AddComponent<PlayStopMusic>();
    toggle.MusicSource = Sound(music, "music", 600, true);
    toggle.SpriteRenderer = music.GetComponent<SpriteRenderer>();
}
