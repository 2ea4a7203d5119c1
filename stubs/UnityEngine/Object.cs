// Stand-in for the engine: the base of engine objects (name, Instantiate, Destroy, fake null).
using System;

namespace UnityEngine
{
    public class Object
    {
        private string ObjectName = string.Empty;

        internal bool Destroyed;

        public virtual string name
        {
            get { return ObjectName; }
            set { ObjectName = value; }
        }

        /// <summary>
        /// A GameObject is copied with its components and children and put into the scene as a
        /// root; the copy is named "name(Clone)".
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            return (T)original.Clone();
        }

        /// <summary>
        /// Takes effect at once: a GameObject goes with its children and components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!(obj is null) && !obj.Destroyed)
            {
                obj.DestroyNow();
            }
        }

        /// <summary>
        /// Keeps the root of the object's hierarchy when a scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (!(gameObject is null))
            {
                gameObject.transform.Root.gameObject.KeptOnLoad = true;
            }
        }

        internal virtual Object Clone()
        {
            var copy = (Object)MemberwiseClone();
            copy.ObjectName = ObjectName + "(Clone)";
            return copy;
        }

        internal virtual void DestroyNow()
        {
            Destroyed = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.Destroyed;
            bool bIsNull = b is null || b.Destroyed;
            if (aIsNull || bIsNull)
            {
                return aIsNull && bIsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.Destroyed;

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => string.Format("{0} ({1})", name, GetType().FullName);
    }
}
