// A plain stand-in for the Unity engine: objects, components and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool kept;
        internal virtual bool Gone => destroyed;

        public static T FindObjectOfType<T>() where T : Object {
            return Host.All<T>().FirstOrDefault();
        }

        /// <summary>
        /// Takes effect at once here, and a destroyed component stays in its object's list; Unity
        /// finishes destruction after the current update loop.
        /// </summary>
        public static void Destroy(Object o) {
            o.destroyed = true;
            Host.objects.Remove(o as GameObject);
        }

        public static void DontDestroyOnLoad(Object o) {
            o.kept = true;
        }

        // As in Unity, a destroyed object compares equal to null
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.Gone) && (b is null || b.Gone);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            Host.Call(component, "Awake", null);
            return component;
        }

        // Calls the method of that name on each component, with the value where it takes one
        public void SendMessage(string method, object value = null) {
            foreach (var component in components.ToList()) {
                Host.Call(component, method, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject.Gone;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// The delay is rounded to whole 0.02 s frames, so 1 s becomes 50 steps, while Unity
        /// schedules by elapsed time.
        /// </summary>
        public void Invoke(string method, float time) {
            Host.invokes.Add((this, method, Host.frame + (int)MathF.Round(time / Time.deltaTime)));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        public Vector3 eulerAngles => rotation.eulerAngles;

        public void Rotate(Vector3 euler, Space space = Space.Self) {
            rotation = space == Space.Self ? rotation * Quaternion.Euler(euler) : Quaternion.Euler(euler) * rotation;
        }

        public void Translate(float x, float y, float z, Space space = Space.Self) {
            var move = new Vector3(x, y, z);
            position += space == Space.Self ? rotation * move : move;
        }

        public void LookAt(Vector3 target) {
            float x = target.x - position.x, y = target.y - position.y, z = target.z - position.z;
            rotation = Quaternion.Euler(-float.RadiansToDegrees(MathF.Atan2(y, MathF.Sqrt(x * x + z * z))), float.RadiansToDegrees(MathF.Atan2(x, z)), 0);
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 position => transform.position;

        public void AddForce(float x, float y, float z, ForceMode mode) {
            velocity += new Vector3(x, y, z);
        }
    }

    // A box centred on its object's position and sized by its localScale
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public enum ForceMode { VelocityChange }

    public enum Space { World, Self }
}
