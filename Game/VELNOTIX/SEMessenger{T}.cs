using System;
using System.Collections.Generic;

namespace VELNOTIX
{
    /// <summary>
    /// Messages with one argument, keyed by name; each argument type has its own listeners.
    /// </summary>
    public static class SEMessenger<T>
    {
        private static Dictionary<string, Action<T>> s_listeners = new Dictionary<string, Action<T>>();

        public static void AddListener(string name, Action<T> listener)
        {
            SEListenerTable.Add(s_listeners, name, listener);
        }

        /// <summary>
        /// Removing a listener that was never added does nothing.
        /// </summary>
        public static void RemoveListener(string name, Action<T> listener)
        {
            SEListenerTable.Remove(s_listeners, name, listener);
        }

        /// <summary>
        /// Calls the listeners of name in the order they were added; with none, nothing happens.
        /// </summary>
        public static void Broadcast(string name, T arg1)
        {
            Action<T> current;
            if (s_listeners.TryGetValue(name, out current))
            {
                current(arg1);
            }
        }
    }
}
