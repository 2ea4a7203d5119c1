// Stand-in for the engine: an object's animation state machine (it only keeps its parameters).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// No animation runs; it keeps the triggers and bools it is given.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        private HashSet<int> Triggers = new HashSet<int>();
        private Dictionary<int, bool> Bools = new Dictionary<int, bool>();

        /// <summary>
        /// A stable id for a parameter name (FNV-1a of its characters).
        /// </summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return (int)hash;
            }
        }

        public void SetTrigger(int id)
        {
            Triggers.Add(id);
        }

        /// <summary>
        /// A bool parameter's value, or whether a trigger has been set (a test reads it).
        /// </summary>
        public bool GetBool(string name)
        {
            int id = StringToHash(name);
            return Bools.TryGetValue(id, out bool value) ? value : Triggers.Contains(id);
        }

        public void SetBool(int id, bool value)
        {
            Bools[id] = value;
        }

        internal override Component CloneComponent()
        {
            var copy = (Animator)base.CloneComponent();
            copy.Triggers = new HashSet<int>(Triggers);
            copy.Bools = new Dictionary<int, bool>(Bools);
            return copy;
        }
    }
}
