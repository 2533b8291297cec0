using System;
using System.Collections.Generic;

namespace VELNOTIX
{
    /// <summary>
    /// Messages without arguments, keyed by name: listeners added under a name are called by Broadcast of that name.
    /// </summary>
    public static class SEMessenger
    {
        private static Dictionary<string, Action> s_listeners = new Dictionary<string, Action>();

        public static void AddListener(string name, Action listener)
        {
            SEListenerTable.Add(s_listeners, name, listener);
        }

        /// <summary>
        /// Removing a listener that was never added does nothing.
        /// </summary>
        public static void RemoveListener(string name, Action listener)
        {
            SEListenerTable.Remove(s_listeners, name, listener);
        }

        /// <summary>
        /// Calls the listeners of name in the order they were added; with none, nothing happens.
        /// </summary>
        public static void Broadcast(string name)
        {
            Action current;
            if (s_listeners.TryGetValue(name, out current))
            {
                current();
            }
        }
    }
}
