// Stand-in for DOTween (namespace DG.Tweening): the hidden object that updates every tween once a
// frame with Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Created on the first tween and again when it was destroyed (for example when the scene was
    /// cleared). Its tweens go with it.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;

        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(tween);
        }

        internal static void Kill(Object target)
        {
            if (instance != null)
            {
                foreach (Tween tween in instance.tweens)
                {
                    if (!tween.killed && ReferenceEquals(tween.target, target))
                    {
                        tween.killed = true;
                    }
                }
            }
        }

        void Update()
        {
            float deltaTime = Time.deltaTime;
            // Tweens added by a callback during this pass wait for the next frame, and killed
            // ones are only removed after the pass, so the list is never changed under the loop.
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween tween = tweens[i];
                if (!tween.killed)
                {
                    tween.Update(deltaTime);
                }
            }
            tweens.RemoveAll(tween => tween.killed);
        }
    }
}
