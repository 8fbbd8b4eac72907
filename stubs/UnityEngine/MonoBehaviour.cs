// Stand-in for Unity's engine (not Unity's code): behaviours' messages, coroutines, game time,
// and Engine, the frame loop that Unity's player runs, for the host to call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        bool awoken;
        bool started;

        internal bool Live => !Gone && gameObject.activeInHierarchy;

        // Awake, OnEnable, Start and Update are private methods found by name, as Unity finds them.
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        internal void Begin()
        {
            if (!started)
            {
                started = true;
                Send("Start");
            }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.Stop(this);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
    }

    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
            public bool stopped;
        }

        static List<Routine> routines = new List<Routine>();
        static double clock;
        internal static bool inFrame;

        // The objects of the scene that are not destroyed, shown or hidden.
        public static IEnumerable<GameObject> Objects => GameObject.all;

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext() || routine.stopped)
            {
                routine.stopped = true;
                routines.Remove(routine);
                return;
            }
            routine.resumeAt = clock + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Routine routine in routines.Where(routine => ReferenceEquals(routine.owner, owner)))
            {
                routine.stopped = true;
            }
            routines.RemoveAll(routine => routine.stopped);
        }

        // One frame of the given length: Start where it is due, Update, then the coroutines whose wait is over;
        // a scene load asked for during the frame happens at its end.
        public static void Frame(float seconds)
        {
            inFrame = true;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            List<MonoBehaviour> behaviours = GameObject.all.SelectMany(gameObject => gameObject.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => behaviour.Live))
            {
                behaviour.Begin();
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => behaviour.Live))
            {
                behaviour.Send("Update");
            }
            foreach (Routine routine in routines.ToList().Where(routine => !routine.stopped && clock >= routine.resumeAt - 1e-6))
            {
                Step(routine);
            }
            inFrame = false;
            SceneManagement.SceneManager.Flush();
        }
    }
}
