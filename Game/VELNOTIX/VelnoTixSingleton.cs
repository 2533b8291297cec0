using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Base of the managers that live on their own GameObject. GenerateObject makes the one
    /// instance; Ins is null until then.
    /// </summary>
    public class VelnoTixSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_ins;

        public static T Ins
        {
            get { return s_ins; }
        }

        /// <summary>
        /// Returns the live instance, or makes one on a new GameObject of the given name that is
        /// kept across scene loads. A destroyed instance counts as none and is replaced.
        /// </summary>
        public static T GenerateObject(string name)
        {
            if (s_ins != null)
            {
                return s_ins;
            }

            GameObject go = new GameObject(name);
            // Awake of T runs inside AddComponent, before Ins is set.
            s_ins = go.AddComponent<T>();
            DontDestroyOnLoad(go);
            return s_ins;
        }
    }
}
