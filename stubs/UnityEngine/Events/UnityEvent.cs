// Stand-in for the engine: an event with listeners without arguments.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<UnityAction> Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            Listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        /// <summary>
        /// Calls the listeners in the order they were added.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction listener in Listeners.ToArray())
            {
                listener();
            }
        }
    }
}
