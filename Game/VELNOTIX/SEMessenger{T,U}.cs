using System;
using System.Collections.Generic;

namespace VELNOTIX
{
    /// <summary>
    /// Messages with two arguments, keyed by name; each argument type list has its own listeners.
    /// </summary>
    public static class SEMessenger<T, U>
    {
        private static Dictionary<string, Action<T, U>> s_listeners = new Dictionary<string, Action<T, U>>();

        public static void AddListener(string name, Action<T, U> listener)
        {
            SEListenerTable.Add(s_listeners, name, listener);
        }

        /// <summary>
        /// Removing a listener that was never added does nothing.
        /// </summary>
        public static void RemoveListener(string name, Action<T, U> listener)
        {
            SEListenerTable.Remove(s_listeners, name, listener);
        }

        /// <summary>
        /// Calls the listeners of name in the order they were added; with none, nothing happens.
        /// </summary>
        public static void Broadcast(string name, T arg1, U arg2)
        {
            Action<T, U> current;
            if (s_listeners.TryGetValue(name, out current))
            {
                current(arg1, arg2);
            }
        }
    }
}
