// Stand-in for Unity's Component, Behaviour and Transform: the hierarchy, world positions (parent's position + localPosition) and component look-ups.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name => gameObject.name;

        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return FindInChildren<T>(gameObject);
        }

        private static T FindInChildren<T>(GameObject target) where T : class
        {
            if (!target.activeInHierarchy)
            {
                return null;
            }

            T found = target.GetComponent<T>();

            foreach (Transform child in target.transform.children)
            {
                found = found ?? FindInChildren<T>(child.gameObject);
            }

            return found;
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so switching it calls no OnEnable or OnDisable, which Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// World position here ignores the parent's scale and has no rotation, unlike Unity's
        /// Transform.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                bool was = gameObject.activeInHierarchy;
                Attach(value);
                position = world;
                Engine.ActivationChanged(gameObject, was);
            }
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }

            parentTransform = newParent;

            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }
    }
}
