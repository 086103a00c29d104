// Stand-in for the Unity engine: objects, components, hierarchy and life cycle, as the scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones a GameObject's hierarchy; inner references point at the clone's objects
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject original works here; a component gives null at the cast, unlike
            // Unity, which clones the component's object and returns the copy's component.
            GameObject clone = (original as GameObject).Clone(map);
            clone.name += "(Clone)";
            foreach (var pair in map)
            {
                // Fields of scripts and UI; the hierarchy is built
                for (var type = pair.Key.GetType(); type.IsSubclassOf(typeof(Component)) && type != typeof(Transform); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        // Every field is copied, private ones included, unlike Unity, which copies
                        // only serialized fields.
                        field.SetValue(pair.Value, value is Object o && map.ContainsKey(o) ? map[o] : value);
                    }
                }
            }
            if (clone.activeSelf)
            {
                clone.Propagate(true);
            }
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            var gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.SetActive(false);
                // A component passed here is left in place, unlike Unity, which removes it; an
                // object is only deactivated and detached, not destroyed.
                gameObject.transform.SetParent(null, false);
            }
        }

        // No scene is ever unloaded here
        public static void DontDestroyOnLoad(Object obj)
        {
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = (Transform)Attach(typeof(Transform));
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Exists(require.type.IsInstanceOfType))
                {
                    AddComponent(require.type);
                }
            }
            Component component = Attach(type);
            if (activeInHierarchy)
            {
                Awaken(new List<Component> { component });
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                Propagate(value);
            }
        }

        internal void Propagate(bool on)
        {
            var list = new List<Component>();
            Collect(list);
            if (on)
            {
                Awaken(list);
            }
            else
            {
                list.ForEach(c => c.Disable());
            }
        }

        // Components of this object and of its active children
        private void Collect(List<Component> list)
        {
            list.AddRange(components);
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Collect(list);
                }
            }
        }

        // Awake and OnEnable for all, then Start
        private static void Awaken(List<Component> list)
        {
            list.ForEach(c => c.Enable());
            // Start runs at once here, unlike Unity, which calls it just before the component's
            // first Update.
            list.ForEach(c => c.Begin());
        }

        private Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name);
            copy.active = active;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var c in components)
            {
                if (c != transform)
                {
                    map[c] = copy.Attach(c.GetType());
                }
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Clone(map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        private bool awoken, enabled, started;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Enable()
        {
            if (enabled || !gameObject.activeInHierarchy) return;
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
                // Awake may have deactivated its object
                if (!gameObject.activeInHierarchy) return;
            }
            enabled = true;
            Call("OnEnable");
        }

        internal void Begin()
        {
            if (enabled && !started)
            {
                started = true;
                Call("Start");
            }
        }

        internal void Disable()
        {
            if (enabled)
            {
                enabled = false;
                Call("OnDisable");
            }
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            // worldPositionStays is ignored, as this stub keeps no positions.
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public int GetSiblingIndex()
        {
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        // Calls the method once, that many seconds later
        public void Invoke(string methodName, float time)
        {
            // The call runs on a background thread, unlike Unity, which makes it on the main
            // thread.
            new Thread(() =>
            {
                Thread.Sleep(TimeSpan.FromSeconds(time));
                Call(methodName);
            }) { IsBackground = true }.Start();
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public struct Color
    {
        public float b;

        public static Color blue { get { return new Color { b = 1f }; } }
        public static Color black { get { return new Color(); } }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class SpaceAttribute : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }
}
