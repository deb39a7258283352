// Stand-in for the engine, not the engine: objects, their components and scripts, as the scripts
// in src/ call them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";

        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Makes the object in the active scene, with its transform.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Calls the method of that name on this script once the given seconds have passed.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Host.time + time));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles;

        /// <summary>
        /// Turns the position about point by angle degrees around axis, and the rotation with it.
        /// </summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            double length = System.Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            double kx = axis.x / length, ky = axis.y / length, kz = axis.z / length;
            double radians = angle * System.Math.PI / 180, cos = System.Math.Cos(radians), sin = System.Math.Sin(radians);
            double vx = position.x - point.x, vy = position.y - point.y, vz = position.z - point.z;
            double dot = (kx * vx + ky * vy + kz * vz) * (1 - cos);
            // Rodrigues' rotation of the offset from the point.
            position = new Vector3(
                (float)(point.x + vx * cos + (ky * vz - kz * vy) * sin + kx * dot),
                (float)(point.y + vy * cos + (kz * vx - kx * vz) * sin + ky * dot),
                (float)(point.z + vz * cos + (kx * vy - ky * vx) * sin + kz * dot));
            eulerAngles = new Vector3(
                eulerAngles.x + (float)kx * angle, eulerAngles.y + (float)ky * angle, eulerAngles.z + (float)kz * angle);
        }
    }
}
