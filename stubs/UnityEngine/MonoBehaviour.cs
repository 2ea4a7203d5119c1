// Stand-in for the engine: the base of scripts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The player loop calls a script's Awake, Start, Update, OnGUI, OnDestroy and OnApplicationQuit
    /// methods, private ones too, found by name as the engine does.
    /// </summary>
    public abstract class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Every live behaviour on an object in a scene, in the order they were added.
        /// </summary>
        internal static readonly List<MonoBehaviour> Live = new List<MonoBehaviour>();

        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool Awoken;
        internal bool Started;

        internal void Register()
        {
            Live.Add(this);
            if (Owner.activeInHierarchy)
            {
                Awake();
            }
        }

        internal void Awake()
        {
            Awoken = true;
            SendMessageNow("Awake");
        }

        /// <summary>
        /// Calls the parameterless method of that name if the script has one. As in the engine, an
        /// exception it throws is logged and does not stop the caller.
        /// </summary>
        internal bool SendMessageNow(string methodName)
        {
            MethodInfo method = FindMethod(GetType(), methodName);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(this, null);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogError(exception.InnerException);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string methodName)
        {
            if (!Methods.TryGetValue((type, methodName), out MethodInfo found))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type current = type; found == null && current != typeof(MonoBehaviour); current = current.BaseType)
                {
                    found = current.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
                }
                Methods[(type, methodName)] = found;
            }
            return found;
        }

        /// <summary>
        /// After Instantiate: fields that pointed into the original hierarchy point into the copy.
        /// </summary>
        internal void RemapReferences(Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type current = GetType(); current != typeof(MonoBehaviour); current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(flags))
                {
                    if (field.GetValue(this) is Object value && map.TryGetValue(value, out Object copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }

        internal override Component CloneComponent()
        {
            var copy = (MonoBehaviour)base.CloneComponent();
            copy.Awoken = false;
            copy.Started = false;
            return copy;
        }

        internal override void Release()
        {
            if (Awoken)
            {
                SendMessageNow("OnDestroy");
            }
            Live.Remove(this);
            base.Release();
        }
    }
}
