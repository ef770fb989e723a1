// A plain stand-in for the Unity engine, not Unity itself: the frame loop that the host drives,
// time, input, coroutines, scenes, sound, camera and UI, as far as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Routine { public IEnumerator body; public MonoBehaviour owner; public double due; }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static double now;
        internal static string next;
        public static readonly List<string> sounds = new List<string>();
        public static Action<string> load;
        public static bool quit;

        public static List<GameObject> Live() => objects.FindAll(o => o.live);

        public static void Load(string scene)
        {
            foreach (var o in objects.ToArray()) o.Leave();
            behaviours.Clear();
            routines.Clear();
            next = null;
            load(scene);
        }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            now += dt;
            // OnEnable and Start both run at the start of the first frame in which a behaviour is
            // live, unlike Unity, which calls OnEnable as soon as the component is enabled.
            foreach (var b in behaviours.FindAll(b => b.gameObject.live && !b.started))
            {
                b.started = true;
                Send(b, "OnEnable");
                Send(b, "Start");
            }
            // FixedUpdate runs exactly once per frame here, while Unity runs it on its own fixed
            // step, zero or more times a frame.
            foreach (var b in behaviours.FindAll(b => b.gameObject.live)) Send(b, "FixedUpdate");
            Physics.Step(dt);
            foreach (var b in behaviours.FindAll(b => b.gameObject.live)) Send(b, "Update");
            foreach (var r in routines.ToArray())
                if (!r.owner.gameObject.live) routines.Remove(r);
                else if (now >= r.due - 1e-4) Resume(r);
            Input.Spend();
            if (next != null) Load(next);
        }

        internal static void Start(IEnumerator body, MonoBehaviour owner) => Resume(new Routine { body = body, owner = owner });

        static void Resume(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext()) return;
            r.due = now + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(r);
        }

        internal static void Send(Component c, string message, params object[] args) =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

        internal static void Send(GameObject o, string message, object arg)
        {
            foreach (var c in o.components.ToArray())
                if (c is MonoBehaviour) Send(c, message, arg);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        // The host's part: the input for the coming frame.
        public static void Set(IEnumerable<string> buttons, Dictionary<string, float> values)
        {
            held = new HashSet<string>(buttons);
            axes = values;
        }

        internal static void Spend() => last = held;

        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !last.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !held.Contains(buttonName) && last.Contains(buttonName);
        /// <summary>
        /// Axis values come back exactly as set, unsmoothed, so GetAxis and GetAxisRaw match. An
        /// unset axis gives 0 and an unknown button gives false, whereas Unity throws for names not
        /// set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Only records the clip's name for the status line and plays no audio, unlike Unity.
        /// </summary>
        public void Play() => Host.sounds.Add(clip.name);
    }

    public class Sprite : Object { }

    public class Camera : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.next = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }

    public class Image : Behaviour
    {
        public Color color;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Action onClick;
    }
}
