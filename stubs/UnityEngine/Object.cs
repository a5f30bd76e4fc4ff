// A stand-in for the Unity engine: objects, components and the frame loop that drives behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        // Destroys an asset, or a game object with its children after their OnDestroy; the scripts
        // destroy no single component.
        public static void Destroy(Object obj)
        {
            // The object goes at once here, whereas Unity delays destruction until after the
            // current Update loop.
            obj.destroyed = true;
            if (!(obj is GameObject target))
                return;
            foreach (GameObject go in GameObject.live.Where(g => g.transform.IsChildOf(target.transform)).ToList())
            {
                go.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send("OnDestroy"));
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                GameObject.live.Remove(go);
            }
        }

        /// <summary>
        /// Only a GameObject is accepted here; Unity also takes a component and keeps its game
        /// object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
            AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = name, gameObject = this };
            if (component is Transform t)
            {
                components.Remove(transform);
                t.SetParent(transform?.parent);
                transform = t;
            }
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        // Calls the named method on every behaviour of this object, as the engine does for
        // messages such as OnTriggerEnter.
        public void SendMessage(string methodName, object value)
        {
            // A message that no behaviour handles is dropped silently here, whereas Unity's
            // SendMessage logs an error by default.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                b.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;

        public void SetParent(Transform value) => parent = value;

        public bool IsChildOf(Transform other) => this == other || (parent != null && parent.IsChildOf(other));
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        private readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal void Send(string methodName, params object[] args)
        {
            if (!destroyed)
                GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(this, args);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines() => coroutines.Clear();

        private void Step(Coroutine coroutine)
        {
            // Each yielded value waits exactly one frame in this stub, whereas Unity honours what
            // is yielded, such as WaitForSeconds or a nested routine.
            if (!coroutine.routine.MoveNext())
                coroutines.Remove(coroutine);
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToList())
                if (!destroyed && coroutines.Contains(coroutine))
                    Step(coroutine);
        }
    }

    /// <summary>
    /// The engine's frame loop, called by the host: Start once, Update, then coroutines resume.
    /// </summary>
    public static class Engine
    {
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in Behaviours())
                b.Send("Update");
            foreach (MonoBehaviour b in Behaviours())
                b.StepCoroutines();
        }

        /// <summary>
        /// The filter is activeSelf, so a child of an inactive parent still runs, where Unity uses
        /// activeInHierarchy. A deactivated object's coroutines are paused here, whereas Unity
        /// stops them, and SetActive calls no OnEnable or OnDisable.
        /// </summary>
        private static List<MonoBehaviour> Behaviours() =>
            GameObject.live.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
    }
}
