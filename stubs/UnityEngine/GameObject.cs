// Stand-in for the engine: an object in the scene, with a transform, components and an active flag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>
        /// Every live object of the loaded scenes, in creation order; assets are not here.
        /// </summary>
        internal static readonly List<GameObject> All = new List<GameObject>();

        /// <summary>
        /// The transform is always first.
        /// </summary>
        internal readonly List<Component> Components = new List<Component>();

        /// <summary>
        /// Loaded with Resources: in no scene, never updated, not found by Find.
        /// </summary>
        internal readonly bool IsAsset;

        /// <summary>
        /// A placeholder asset (and its copies) answers GetComponent of an engine component it
        /// lacks with a new blank one.
        /// </summary>
        internal bool IsPlaceholder;

        /// <summary>
        /// Set on roots by DontDestroyOnLoad.
        /// </summary>
        internal bool KeptOnLoad;

        private bool ActiveSelf = true;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            IsAsset = isAsset;
            Components.Add(new Transform { Owner = this });
            if (!isAsset)
            {
                All.Add(this);
            }
        }

        public Transform transform => (Transform)Components[0];

        public GameObject gameObject => this;

        public bool activeSelf => ActiveSelf;

        public bool activeInHierarchy => ActiveSelf && (transform.ParentTransform is null || transform.ParentTransform.Owner.activeInHierarchy);

        public void SetActive(bool value)
        {
            ActiveSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// A MonoBehaviour gets Awake at once when the object is active. Adding a RectTransform
        /// replaces the Transform.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transform is RectTransform))
                {
                    transform.MoveInto(new RectTransform());
                }
                return transform;
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.Owner = this;
            Components.Add(component);
            if (component is MonoBehaviour behaviour && !IsAsset)
            {
                behaviour.Register();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in Components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            Type blankType = IsPlaceholder ? BlankComponentType(type) : null;
            return blankType == null ? null : AddComponent(blankType);
        }

        /// <summary>
        /// The first active object of the loaded scenes with that name, at any depth.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in All)
            {
                if (gameObject.name == name && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.Children.ToArray())
            {
                foreach (GameObject gameObject in child.Owner.SelfAndDescendants())
                {
                    yield return gameObject;
                }
            }
        }

        /// <summary>
        /// The engine component type a placeholder makes for a request of this type, or null.
        /// </summary>
        private static Type BlankComponentType(Type type)
        {
            if (type == typeof(Renderer))
            {
                return typeof(MeshRenderer);
            }
            bool engineComponent = type.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(type);
            return engineComponent && !type.IsAbstract ? type : null;
        }

        internal override Object Clone()
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(this, map);
            copy.name = name + "(Clone)";
            foreach (Object part in map.Values)
            {
                (part as MonoBehaviour)?.RemapReferences(map);
            }
            foreach (GameObject gameObject in copy.SelfAndDescendants())
            {
                foreach (Component component in gameObject.Components.ToArray())
                {
                    (component as MonoBehaviour)?.Register();
                }
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.ActiveSelf = source.ActiveSelf;
            copy.IsPlaceholder = source.IsPlaceholder;
            map[source] = copy;
            if (source.transform is RectTransform)
            {
                copy.transform.MoveInto(new RectTransform());
            }
            source.transform.CopyLocalTo(copy.transform);
            map[source.transform] = copy.transform;
            for (int index = 1; index < source.Components.Count; index++)
            {
                Component component = source.Components[index].CloneComponent();
                component.Owner = copy;
                copy.Components.Add(component);
                map[source.Components[index]] = component;
            }
            foreach (Transform child in source.transform.Children)
            {
                CloneTree(child.Owner, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            foreach (Transform child in transform.Children.ToArray())
            {
                child.Owner.DestroyNow();
            }
            foreach (Component component in Components)
            {
                component.Release();
            }
            if (!(transform.ParentTransform is null))
            {
                transform.ParentTransform.Children.Remove(transform);
            }
            All.Remove(this);
            Destroyed = true;
        }
    }
}
