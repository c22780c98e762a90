/*
 * Stand-in for the Unity engine's object model (the engine is not rebuilt): objects, game objects
 * with their hierarchy and components, behaviours with coroutines, assets, sprites and audio.
 * A destroyed object compares equal to null, as in Unity. EngineLoop runs the life cycle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, true);
        }

        /// <summary>
        /// Copies the whole hierarchy of the original; references that lead inside it point at
        /// the copies. The copy wakes once it is in place.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, copies);
            foreach (var pair in copies)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, copies);
            }
            copy.transform.SetParent(parent, worldPositionStays);
            // Before the first frame this wakes nothing, so the copy's Awake waits for that frame;
            // Unity runs Awake of an active copy inside Instantiate.
            EngineLoop.Refresh(copy);
            return (T)copies[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.SetParent(parent);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                    copies[component] = copy.AddComponent(component.GetType(), false);
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>
        /// Copies public fields only, and by reference apart from arrays, which are cloned one
        /// level deep; Unity copies serialized fields, including private ones marked
        /// SerializeField, and gives the copy its own values of serializable classes.
        /// </summary>
        private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> copies)
        {
            foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                    continue;
                object value = field.GetValue(source);
                if (value is Object reference)
                    value = copies.TryGetValue(reference, out Object mapped) ? mapped : reference;
                else if (value is Array array)
                {
                    array = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        if (array.GetValue(i) is Object item && copies.TryGetValue(item, out Object mapped))
                            array.SetValue(mapped, i);
                    }
                    value = array;
                }
                field.SetValue(copy, value);
            }
        }

        /// <summary>
        /// Takes effect at once: the object compares equal to null and, for a behaviour, its
        /// OnDisable and OnDestroy run inside this call, whereas Unity delays destruction until
        /// after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                EngineLoop.DestroyTree(gameObject);
            else if (obj is MonoBehaviour behaviour)
                EngineLoop.DestroyBehaviour(behaviour);
            else if (!ReferenceEquals(obj, null))
                obj.destroyed = true;
        }

        /// <summary>
        /// Empty here, and EndScene destroys every object; Unity keeps an object marked this way
        /// alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Searches behaviours only, so asking for a Transform or another non-behaviour component
        /// gives null here, unlike Unity, which searches every loaded object of the type.
        /// </summary>
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object
        {
            foreach (MonoBehaviour behaviour in EngineLoop.Behaviours)
            {
                if (behaviour is T found && !behaviour.destroyed && (includeInactive || behaviour.gameObject.activeInHierarchy))
                    return found;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; Unity gives a plain Transform unless the
            // object is a UI element.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            EngineLoop.GameObjects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            EngineLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), true);
        }

        public Component AddComponent(Type componentType)
        {
            return AddComponent(componentType, true);
        }

        internal Component AddComponent(Type type, bool wake)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                EngineLoop.Register(behaviour);
                if (wake)
                    EngineLoop.Refresh(this);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found && !component.destroyed)
                    return found;
            }
            return default(T);
        }

        /// <summary>The object's own component first, then the first on a child; active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>(false);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject gameObject, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
                return;
            foreach (Component component in gameObject.components)
            {
                if (component is T item && !component.destroyed)
                    found.Add(item);
            }
            foreach (Transform child in gameObject.transform.children)
                Collect(child.gameObject, includeInactive, found);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        /// <summary>
        /// worldPositionStays is ignored and an object keeps only one position, with no local
        /// position, so a reparented object keeps the same numbers either way; Unity keeps the
        /// world position only when the flag is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }

        public void SetAsLastSibling()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.children.Add(this);
            }
        }

        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledState;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal Action awake, onEnable, start, update, onDisable, onDestroy, onApplicationQuit;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            if (coroutine.Step(0))
                coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            coroutines.Clear();
        }
    }

    public sealed class Coroutine
    {
        private readonly IEnumerator routine;
        private float wait;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        /// <summary>Runs the routine on to its next yield once its wait is over; false when it ended.</summary>
        internal bool Step(float deltaTime)
        {
            wait -= deltaTime;
            if (wait > 0.0001f)
                return true;
            if (!routine.MoveNext())
                return false;
            // Any other yielded value, such as a nested coroutine or another enumerator, waits
            // just one frame here, where Unity waits for the nested routine to finish.
            wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : 0;
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    /// <summary>A blank image with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>A silent sound: it only keeps whether it plays.</summary>
    public class AudioSource : Behaviour
    {
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }
}
