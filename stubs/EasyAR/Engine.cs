// Stand-in for the EasyAR SDK's Engine (namespace EasyAR). The SDK's native runtime and its
// licence server are not here: the licence check always refuses, so the engine never runs.
using UnityEngine;

namespace EasyAR
{
    public static class Engine
    {
        /// <summary>
        /// The licence check. It always refuses: no key can be verified without the SDK's
        /// runtime, so the engine stays uninitialized.
        /// </summary>
        public static bool Initialize(string key)
        {
            Debug.LogError("EasyAR: licence check refused the key: the AR runtime that verifies licences is not available here, so the engine is not initialized.");
            return false;
        }

        /// <summary>
        /// Resumes the engine. It was never initialized, so nothing runs.
        /// </summary>
        public static void Resume()
        {
        }

        /// <summary>
        /// Pauses the engine. It was never initialized, so nothing runs.
        /// </summary>
        public static void Pause()
        {
        }

        /// <summary>
        /// Shuts the engine down on quit. It was never initialized, so there is nothing to free.
        /// </summary>
        public static void OnApplicationQuit()
        {
        }
    }
}
