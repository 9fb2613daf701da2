// Stand-in for the Unity engine: the player loop, time, keys, log and scene loading. The host
// registers its scene builders in Engine.scenes and runs the frames with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame is exactly 1/60 s, unlike Unity, whose frame time varies.
        /// </summary>
        public const float frameSeconds = 1f / 60f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        internal static double time;
        internal static string pendingScene;
        private static readonly List<Routine> routines = new List<Routine>();

        public static string scene { get; private set; }
        public static IReadOnlyList<GameObject> sceneObjects => objects;

        /// <summary>Drops the scene's objects and coroutines and builds the scene of that name.</summary>
        public static void Load(string name)
        {
            objects.Clear();
            routines.Clear();
            pendingScene = null;
            scene = name;
            scenes[name]();
        }

        /// <summary>One frame with these keys held: Start, triggers, Update, due coroutines, then a pending load.</summary>
        public static void Frame(IEnumerable<KeyCode> keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            time += (double)frameSeconds * Time.timeScale;
            GameObject[] now = objects.ToArray();
            MonoBehaviour[] behaviours = now.SelectMany(o => o.behaviours).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (GameObject body in now.Where(o => o.GetComponent<Rigidbody2D>() != null))
            {
                foreach (GameObject trigger in now.Where(o => o.GetComponent<Collider2D>() != null))
                {
                    // The stand-in of a trigger box: within 0.5 in x, both active.
                    if (body.activeInHierarchy && trigger.activeInHierarchy && Math.Abs(body.transform.position.x - trigger.transform.position.x) <= 0.5f)
                    {
                        // Sent on every frame the two stay close, unlike Unity, which sends
                        // OnTriggerEnter2D only once on entering.
                        body.SendMessage("OnTriggerEnter2D", trigger.GetComponent<Collider2D>());
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.Call("Update");
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (time + 1e-6 >= routine.due && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        // Runs the routine to its next yield and notes when it is due again; false once it has ended.
        private static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                return false;
            }
            routine.due = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : time;
            return true;
        }

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double due;
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Engine.frameSeconds * timeScale;
        public static float time => (float)Engine.time;
    }

    /// <summary>
    /// Only four keys, unlike Unity's KeyCode, which has many.
    /// </summary>
    public enum KeyCode
    {
        A,
        D,
        E,
        Space
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.heldBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Engine.held.Contains(key) && Engine.heldBefore.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene of that name is built at the end of this frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        /// <summary>
        /// Returns nothing and loads at the end of the frame like LoadScene, unlike Unity, whose
        /// LoadSceneAsync returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
        }
    }
}
