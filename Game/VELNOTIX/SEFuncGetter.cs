using System;
using System.Collections.Generic;

namespace VELNOTIX
{
    /// <summary>
    /// Values asked for by name: one part registers a Func under a name, another part asks for
    /// the value without knowing who answers.
    /// </summary>
    public static class SEFuncGetter<T>
    {
        private static Dictionary<string, Func<T>> s_getters = new Dictionary<string, Func<T>>();

        /// <summary>
        /// Replaces any getter already registered under name.
        /// </summary>
        public static void AddGetter(string name, Func<T> getter)
        {
            s_getters[name] = getter;
        }

        /// <summary>
        /// Removes the getter only if it is the one registered under name.
        /// </summary>
        public static void RemoveGetter(string name, Func<T> getter)
        {
            Func<T> current;
            if (s_getters.TryGetValue(name, out current) && current == getter)
            {
                s_getters.Remove(name);
            }
        }

        /// <summary>
        /// The value of the getter registered under name, or default(T) when there is none.
        /// </summary>
        public static T GetValue(string name)
        {
            Func<T> getter;
            if (s_getters.TryGetValue(name, out getter))
            {
                return getter();
            }
            return default(T);
        }
    }
}
