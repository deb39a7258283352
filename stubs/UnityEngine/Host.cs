// Stand-in for the engine, not the engine: the host's part around the scripts, for the example
// program and the tests. It runs frames, due Invokes and the contacts that it is told of.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string methodName, double due)> invokes =
            new List<(MonoBehaviour, string, double)>();
        internal static double time;
        internal static bool inFrame;

        /// <summary>
        /// The object of that name in the active scene, active or not; null where there is none.
        /// </summary>
        public static GameObject Find(string name)
        {
            return objects.Find(o => o.name == name);
        }

        /// <summary>
        /// One frame: Start on the scripts not yet started, Update on all, then the due Invokes,
        /// on active objects; a scene load asked for in it takes effect at its end.
        /// </summary>
        public static void Frame(float seconds)
        {
            inFrame = true;
            Time.deltaTime = seconds;
            time += seconds;
            Input.NextFrame();
            foreach (MonoBehaviour script in StartScripts())
            {
                Send(script, "Update");
            }
            foreach (var invoke in invokes.Where(i => i.due <= time + 1e-6).ToList())
            {
                invokes.Remove(invoke);
                Send(invoke.script, invoke.methodName);
            }
            inFrame = false;
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>
        /// A contact between a and b: the handler of that name (OnTriggerEnter2D, OnCollisionStay2D,
        /// …) runs on the scripts of both, each given the other's Collider2D or a Collision2D of it.
        /// </summary>
        public static void Contact(string message, GameObject a, GameObject b)
        {
            StartScripts();
            Touch(message, a, b);
            Touch(message, b, a);
        }

        private static void Touch(string message, GameObject self, GameObject other)
        {
            if (!self.activeSelf || !other.activeSelf)
            {
                return;
            }
            foreach (MonoBehaviour script in self.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo handler = Handler(script, message);
                if (handler != null)
                {
                    bool collision = handler.GetParameters()[0].ParameterType == typeof(Collision2D);
                    handler.Invoke(script, new object[] { collision ? new Collision2D(other) : other.GetComponent<Collider2D>() });
                }
            }
        }

        /// <summary>
        /// Starts each script of an active object that has not started; returns all their scripts.
        /// </summary>
        private static List<MonoBehaviour> StartScripts()
        {
            List<MonoBehaviour> scripts = objects.Where(o => o.activeSelf)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            return scripts;
        }

        internal static void Send(object target, string methodName)
        {
            Handler(target, methodName)?.Invoke(target, null);
        }

        private static MethodInfo Handler(object target, string methodName)
        {
            return target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// A scene load: the old scene's objects and their pending Invokes go.
        /// </summary>
        internal static void Clear()
        {
            objects.Clear();
            invokes.Clear();
        }
    }
}
