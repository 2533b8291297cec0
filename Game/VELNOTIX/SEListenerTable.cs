using System;
using System.Collections.Generic;

namespace VELNOTIX
{
    /// <summary>
    /// Adding and removing the listeners of a name, shared by the SEMessenger of each arity.
    /// </summary>
    internal static class SEListenerTable
    {
        public static void Add<D>(Dictionary<string, D> listeners, string name, D listener) where D : Delegate
        {
            D current;
            listeners.TryGetValue(name, out current);
            listeners[name] = (D)Delegate.Combine(current, listener);
        }

        /// <summary>
        /// Removing a listener that was never added does nothing.
        /// </summary>
        public static void Remove<D>(Dictionary<string, D> listeners, string name, D listener) where D : Delegate
        {
            D current;
            if (listeners.TryGetValue(name, out current))
            {
                current = (D)Delegate.Remove(current, listener);
                if (current == null)
                {
                    listeners.Remove(name);
                }
                else
                {
                    listeners[name] = current;
                }
            }
        }
    }
}
