// Stands in for Unity's player loop, time, input, scene loading and quitting. A frame sends the
// messages by name in Unity's order: Start, FixedUpdate steps, mouse messages, Update, coroutines.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Set by Application.Quit: no frame runs after it.
        /// </summary>
        public static bool quit;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        const float fixedStep = 0.02f;
        static double fixedTime;
        static double lastFrame;
        static GameObject pressed;
        static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>
        /// One frame in real time. Frames are 25 ms apart at least, longer than a fixed step, so each
        /// frame at full time scale has one; a frame counts 0.1 s at most, as Unity caps its step.
        /// </summary>
        public static void Frame()
        {
            if (quit)
            {
                return;
            }
            Thread.Sleep(25);
            double now = clock.Elapsed.TotalSeconds;
            Time.deltaTime = (float)Math.Min(now - lastFrame, 0.1) * Time.timeScale;
            Time.time += Time.deltaTime;
            lastFrame = now;
            // Coroutines started in this frame wait for the next.
            Coroutine[] waiting = coroutines.ToArray();

            SendAll("Start");
            // A pause set in a step stops the steps still due in this frame.
            for (fixedTime += Time.deltaTime; fixedTime >= fixedStep && Time.timeScale > 0; fixedTime -= fixedStep)
            {
                SendAll("FixedUpdate");
                Resume(waiting, c => c.routine.Current is WaitForFixedUpdate);
            }

            if (Input.GetMouseButtonDown(0))
            {
                pressed = UnderCursor();
                Send(pressed, "OnMouseDown");
            }
            else if (Input.mouseHeld)
            {
                Send(pressed, "OnMouseDrag");
            }
            if (Input.GetMouseButtonUp(0))
            {
                Send(pressed, "OnMouseUp");
            }

            SendAll("Update");
            Resume(waiting, c => c.routine.Current == null || c.routine.Current is WaitForSeconds && Time.time >= c.resumeAt);
            Input.EndFrame();
            AudioSource.Output();
            SceneManager.LoadPending();
        }

        /// <summary>
        /// The object whose collider holds the cursor, nearest the camera; on a tie, the later one,
        /// as drawn on top. Objects on layer 2 (Ignore Raycast) are skipped.
        /// </summary>
        static GameObject UnderCursor()
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GameObject hit = null;
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                GameObject candidate = collider.gameObject;
                if (candidate.layer != 2 && collider.bounds.Holds(point)
                    && (hit == null || candidate.transform.position.z <= hit.transform.position.z))
                {
                    hit = candidate;
                }
            }
            return hit;
        }

        static void Resume(Coroutine[] waiting, Func<Coroutine, bool> due)
        {
            foreach (Coroutine coroutine in waiting)
            {
                if (coroutine.owner.destroyed)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutines.Contains(coroutine) && due(coroutine) && !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }

        /// <summary>
        /// Sends a message to every live component; Awake and Start go to each only once.
        /// </summary>
        internal static void SendAll(string message)
        {
            foreach (Component component in objects.ToArray().SelectMany(g => g.components))
            {
                if (!component.destroyed && (message is not ("Awake" or "Start") || component.received.Add(message)))
                {
                    Send(component, message);
                }
            }
        }

        static void Send(GameObject gameObject, string message)
        {
            if (gameObject != null && !gameObject.destroyed)
            {
                gameObject.components.ToList().ForEach(c => Send(c, message));
            }
        }

        static void Send(Component component, string message)
        {
            component.GetType()
                .GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, null);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Real frame time times timeScale.
        /// </summary>
        public static float deltaTime;
        internal static double time;
    }

    public static class Input
    {
        /// <summary>
        /// Cursor in screen pixels, the left button held, and a key pressed in this frame: set by the
        /// player before a frame.
        /// </summary>
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static bool keyPressed;
        static bool wasHeld;

        public static bool anyKeyDown => keyPressed || GetMouseButtonDown(0);

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseHeld && !wasHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mouseHeld && wasHeld;
        }

        internal static void EndFrame()
        {
            wasHeld = mouseHeld;
            keyPressed = false;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Loads the scene at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The scenes the player registers, each built in code, and the one loaded.
    /// </summary>
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string loadedScene;
        static string pending;

        /// <summary>
        /// Loads at the end of the frame; an unknown name is reported and nothing changes.
        /// </summary>
        public static void LoadScene(string name)
        {
            if (scenes.ContainsKey(name))
            {
                pending = name;
            }
            else
            {
                Console.WriteLine("no scene " + name);
            }
        }

        /// <summary>
        /// Destroys every object not kept through loads, builds the scene and wakes what it made.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            Engine.objects.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
            loadedScene = pending;
            pending = null;
            Console.WriteLine("scene " + loadedScene);
            scenes[loadedScene]();
            Engine.SendAll("Awake");
        }
    }
}
