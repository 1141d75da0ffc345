/*
 * Stand-in for Unity's engine: game objects with components in a transform tree, and the value
 * types SeedMap uses. Nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>An engine object; each one is remembered for FindObjectsOfTypeAll.</summary>
    public class Object
    {
        internal static readonly List<Object> s_all = new List<Object>();
        public string name;
        public Object() { s_all.Add(this); }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Object.s_all.OfType<T>().ToArray(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        public Transform transform { get; }
        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }

        /// <summary>Adds the component and calls its Awake.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            m_components.Add(component);
            Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component { return m_components.OfType<T>().FirstOrDefault(); }

        /// <summary>Calls the method on each component that has it.</summary>
        public void SendMessage(string methodName) { foreach (Component c in m_components.ToList()) { Call(c, methodName); } }

        /// <summary>
        /// A missing method is skipped silently, and every component is asked. Unity's SendMessage
        /// calls only MonoBehaviours, and by default it logs an error when no receiver has the
        /// method.
        /// </summary>
        private static void Call(Component c, string methodName)
        {
            c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        /// <summary>Nothing is inactive here.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            IEnumerable<T> found = gameObject.m_components.OfType<T>();
            for (int i = 0; i < transform.childCount; i++) { found = found.Concat(transform.GetChild(i).GetComponentsInChildren<T>(includeInactive)); }
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        /// <summary>The direct child of that name, else null.</summary>
        public Transform Find(string n) { return m_children.FirstOrDefault(c => c.gameObject.name == n); }

        public void SetParent(Transform parent)
        {
            m_parent?.m_children.Remove(this);
            m_parent = parent;
            parent?.m_children.Add(this);
        }
    }

    public class MonoBehaviour : Component { }

    public class Sprite : Object { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }
}
