// Stand-in for the engine, not the engine: animation, sound, input, time, logging and the
// application, kept as plain state; nothing is drawn, played or read from a device.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        /// <summary>
        /// For the host: each bool that has been set, in the order first set.
        /// </summary>
        public IEnumerable<KeyValuePair<string, bool>> setBools => bools;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// Virtual axes and buttons by name, set by the host; a button is 1 pressed and 0 released.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<string> held = new HashSet<string>();
        private static readonly HashSet<string> pressed = new HashSet<string>();
        private static readonly HashSet<string> released = new HashSet<string>();

        public static float GetAxisRaw(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetButton(string buttonName) => GetAxisRaw(buttonName) != 0;

        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

        public static bool GetButtonUp(string buttonName) => released.Contains(buttonName);

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void ResetInputAxes()
        {
            axes.Clear();
            held.Clear();
            pressed.Clear();
            released.Clear();
        }

        /// <summary>
        /// At the start of a frame: which buttons became pressed or released since the last one.
        /// </summary>
        internal static void NextFrame()
        {
            pressed.Clear();
            released.Clear();
            foreach (KeyValuePair<string, float> axis in axes)
            {
                if (axis.Value != 0 && held.Add(axis.Key))
                {
                    pressed.Add(axis.Key);
                }
                else if (axis.Value == 0 && held.Remove(axis.Key))
                {
                    released.Add(axis.Key);
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static event System.Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}
