// Stand-in for Unity's GameObject: name, tag, active state, components and the activation walk of Unity's life cycle.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string can be stored as the tag in this stub, unlike Unity, which throws when the
        /// tag is not defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => inScene && !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }

            bool was = activeInHierarchy;
            active = value;
            Engine.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);

            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                behaviour.Wake();
            }

            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }

            return null;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.tag = tag;
            copy.active = active;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;

            if (parent != null)
            {
                copy.transform.Attach(parent);
            }

            foreach (Component component in components)
            {
                if (!(component is Transform))
                {
                    copy.components.Add(component.CloneFor(copy));
                }
            }

            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }

            if (parent == null)
            {
                copy.transform.localPosition = transform.position;
                Engine.Activate(copy);
            }

            return copy;
        }
    }
}
