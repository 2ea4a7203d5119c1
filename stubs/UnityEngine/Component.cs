// Stand-in for the engine: Component (a part of a GameObject) and Behaviour (one that can be off).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Component : Object
    {
        internal GameObject Owner;

        public GameObject gameObject => Owner;

        public Transform transform => Owner.transform;

        public override string name
        {
            get { return Owner.name; }
            set { Owner.name = value; }
        }

        public T GetComponent<T>() => Owner.GetComponent<T>();

        public Component GetComponent(Type type) => Owner.GetComponent(type);

        /// <summary>
        /// Looks at this object and its descendants that are active in the hierarchy.
        /// </summary>
        public Component[] GetComponentsInChildren(Type type)
        {
            return ActiveComponentsInChildren().Where(type.IsInstanceOfType).ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return ActiveComponentsInChildren().OfType<T>().ToArray();
        }

        /// <summary>
        /// Calls the parameterless method of that name on every MonoBehaviour of this object and
        /// its active descendants.
        /// </summary>
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
            {
                received |= behaviour.SendMessageNow(methodName);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError(string.Format("BroadcastMessage {0} has no receiver!", methodName));
            }
        }

        private IEnumerable<Component> ActiveComponentsInChildren()
        {
            return Owner.SelfAndDescendants().Where(go => go.activeInHierarchy).SelectMany(go => go.Components);
        }

        /// <summary>
        /// A copy for a copied GameObject; Instantiate of a component copies its whole object.
        /// </summary>
        internal virtual Component CloneComponent()
        {
            return (Component)MemberwiseClone();
        }

        internal override Object Clone()
        {
            var copy = (GameObject)Owner.Clone();
            return copy.Components[Owner.Components.IndexOf(this)];
        }

        internal override void DestroyNow()
        {
            if (this is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + Owner.name + "'.");
                return;
            }
            Owner.Components.Remove(this);
            Release();
        }

        /// <summary>
        /// Marks the component destroyed; its GameObject is going or has let go of it.
        /// </summary>
        internal virtual void Release()
        {
            Destroyed = true;
        }
    }

    public abstract class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        internal bool isActiveAndEnabled => enabled && Owner.activeInHierarchy;
    }
}
