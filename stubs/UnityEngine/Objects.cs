// Stand-in for the Unity engine's object model: Object with Unity's null, GameObject, Component,
// Transform and MonoBehaviour, only the members that src/, the host and the tests call. Messages
// (Awake, Start, SendMessage, ...) reach scripts by reflection, private methods included, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }
        public HideFlags hideFlags { get; set; }

        // A destroyed object compares equal to null and is false, as in Unity.
        static bool is_null(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !is_null(o);
        public static bool operator ==(Object a, Object b) => is_null(a) ? is_null(b) : !is_null(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && is_null(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        internal virtual void destroy_now() => destroyed = true;

        /// <summary>
        /// Only a GameObject can be cloned here, and a component passed in throws
        /// InvalidCastException. Unity instead clones the component's whole GameObject and returns
        /// the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.copy((GameObject)(Object)original, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Engine.copy((GameObject)(Object)original, position, rotation);

        /// <summary>
        /// With no delay the object is destroyed at once, inside the call. Unity destroys it only
        /// after the current frame's updates, so code later in the same frame that would still see
        /// the object in Unity finds it null here.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0) {
                Engine.delayed.Add((obj, Time.time + t));
            } else if (obj) {
                obj.destroy_now();
            }
        }

        // Active objects only, as in Unity; the host looks up inactive ones too.
        public static Object[] FindObjectsOfType(Type type, bool includeInactive = false)
        {
            // Only components are searched, so asking for GameObject finds nothing, unlike Unity,
            // which returns the matching game objects.
            var found = Engine.objects.Where(o => includeInactive || o.activeInHierarchy)
                .SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy != was) {
                Engine.activate(this, value);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy) {
                Engine.wake(behaviour);
            }
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => tree().OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => tree().OfType<T>().ToArray();

        // This object's components, then those of its active children, depth first.
        IEnumerable<Component> tree() => components.Concat(transform.children
            .Where(child => child.gameObject.activeSelf).SelectMany(child => child.gameObject.tree()));

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy) {
                foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) {
                    received |= behaviour.call(methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// The name is matched whole. Unity's Find also reads a name containing '/' as a path
        /// through the hierarchy, which this stub does not.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

        internal override void destroy_now()
        {
            if (activeInHierarchy) {
                Engine.activate(this, false);
            }
            destroyed = true;
            foreach (var child in transform.children.ToList()) {
                child.gameObject.destroy_now();
            }
            foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b.awoken)) {
                behaviour.call("OnDestroy", null);
            }
            foreach (var component in components) {
                component.destroyed = true;
            }
            transform.SetParent(null);
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.SendMessage(methodName, value, options);

        /// <summary>
        /// MemberwiseClone copies every field of the script, private and non-serialized ones too,
        /// and the copy shares any list or object those fields refer to. Unity's Instantiate copies
        /// only serialized fields and gives the copy its own lists.
        /// </summary>
        internal Component copy_to(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour) {
                behaviour.awoken = behaviour.started = false;
            }
            return copy;
        }
    }

    // A transform holds its world position and rotation; a parent only groups its children.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void SetParent(Transform value)
        {
            parent?.children.Remove(this);
            parent = value;
            value?.children.Add(this);
        }

        public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            // As in Unity, a zero view vector leaves the rotation as it is.
            if (worldPosition - position is var view && view.magnitude > 0) {
                rotation = Quaternion.LookRotation(view, Vector3.up);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (Engine.step(coroutine)) {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        // A coroutine's name is its method's, which the compiler writes between < and > in the
        // iterator's class name.
        public void StopCoroutine(string methodName) =>
            Engine.coroutines.RemoveAll(c => c.owner == this && c.routine.GetType().Name.StartsWith("<" + methodName + ">"));

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        // Calls the named method of this script, private or inherited, with the value when it takes one.
        // An exception is logged, as Unity logs it, and the caller goes on.
        internal bool call(string methodName, object value)
        {
            if (!methods.TryGetValue((GetType(), methodName), out var method)) {
                for (var type = GetType(); type != null && method == null; type = type.BaseType) {
                    method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                methods[(GetType(), methodName)] = method;
            }
            if (method == null) {
                return false;
            }
            try {
                method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException);
            }
            return true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wake;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute { }
}
