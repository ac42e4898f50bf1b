// Stand-in for the Unity engine, which can't be had here: only the members that the game script,
// the example and the tests call. Scenes, rendering, physics and the frame loop are not rebuilt.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3 {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 v, float f) {
            return new Vector3(v.x * f, v.y * f, v.z * f);
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public class TooltipAttribute : Attribute {
        public TooltipAttribute(string tooltip) { }
    }

    public class Transform {
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal GameObject gameObject;
        internal readonly List<Transform> children = new List<Transform>();

        // Setting the parent adds this transform to its children
        public Transform parent {
            set {
                value.children.Add(this);
            }
        }
    }

    public class GameObject {
        public readonly Transform transform = new Transform();
        readonly List<Component> components = new List<Component>();

        public GameObject() {
            transform.gameObject = this;
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class {
            foreach (Component component in components) {
                if (component is T found) return found;
            }
            return null;
        }

        // Calls the named method, public or not, on each MonoBehaviour, as the engine calls Start
        public void SendMessage(string methodName) {
            foreach (Component component in components) {
                if (component is MonoBehaviour) {
                    MethodInfo method = component.GetType().GetMethod(methodName,
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    method?.Invoke(component, null);
                }
            }
        }
    }

    public class Component {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class {
            return gameObject.GetComponent<T>();
        }

        // This object first, then its children, depth first
        public T GetComponentInChildren<T>() where T : class {
            return FindInChildren<T>(transform);
        }

        static T FindInChildren<T>(Transform node) where T : class {
            T found = node.gameObject.GetComponent<T>();
            foreach (Transform child in node.children) {
                if (found != null) break;
                found = FindInChildren<T>(child);
            }
            return found;
        }
    }

    public class MonoBehaviour : Component { }
}
