// A plain stand-in for the Unity engine: its objects, components and transforms, only as far as
// src/Controller.cs and the example call them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public class Object {

        public string name;

        // A fresh copy of the original's GameObject, carrying components of the same kinds.
        public static T Instantiate<T>(T original) where T : Object {
            // Unlike Unity, which copies the whole hierarchy with its field values and names the
            // copy with a "(Clone)" suffix, this stub makes new components with no children or
            // field values and keeps the name.
            GameObject source = ((Component)(object)original).gameObject;
            GameObject copy = new GameObject(source.name);
            foreach (Component component in source.components) {
                if (!(component is Transform)) {
                    copy.AddComponent(component.GetType());
                }
            }
            return (T)(object)copy.components.Find(c => c.GetType() == original.GetType());
        }
    }

    public class Component : Object {

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentsInChildren<T>(false).FirstOrDefault();
    }

    public class MonoBehaviour : Component {
    }

    public class GameObject : Object {

        static readonly List<GameObject> existing = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            existing.Add(this);
        }

        // The newest object of that name, so that a scene built later hides an earlier one.
        public static GameObject Find(string name) => existing.FindLast(o => o.name == name);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // The object itself, then its descendants in order; inactive ones only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            List<T> found = new List<T>();
            Collect(includeInactive, found);
            return found.ToArray();
        }

        void Collect<T>(bool includeInactive, List<T> found) {
            if (!activeSelf && !includeInactive) {
                return;
            }
            found.AddRange(components.OfType<T>());
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).gameObject.Collect(includeInactive, found);
            }
        }

        public void SetActive(bool value) {
            activeSelf = value;
        }
    }

    public class Transform : Component {

        readonly List<Transform> children = new List<Transform>();
        Transform parent;

        public Vector3 localPosition;
        /// <summary>
        /// Starts at zero in this stub, unlike Unity, which gives a new Transform a scale of one.
        /// </summary>
        public Vector3 localScale;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent) {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }
    }
}
