// Stand-in for DOTween (namespace DG.Tweening): the shortcut methods that start tweens on engine
// objects, and DOKill.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Tweens the alpha of the graphic's colour to endValue.
        /// </summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tweener.Create(target, duration, () =>
            {
                float from = target.color.a;
                return p =>
                {
                    Color color = target.color;
                    color.a = from + (endValue - from) * p;
                    target.color = color;
                };
            });
        }

        /// <summary>
        /// Tweens the local scale to (endValue, endValue, endValue).
        /// </summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Tweener.Create(target, duration, () =>
            {
                Vector3 from = target.localScale;
                Vector3 to = new Vector3(endValue, endValue, endValue);
                return p => target.localScale = from + (to - from) * p;
            });
        }

        /// <summary>
        /// Tweens the z of the local scale to endValue; x and y are left alone.
        /// </summary>
        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            return Tweener.Create(target, duration, () =>
            {
                float from = target.localScale.z;
                return p =>
                {
                    Vector3 scale = target.localScale;
                    scale.z = from + (endValue - from) * p;
                    target.localScale = scale;
                };
            });
        }

        /// <summary>
        /// Tweens the material's float property to endValue.
        /// </summary>
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return Tweener.Create(target, duration, () =>
            {
                float from = target.GetFloat(property);
                return p => target.SetFloat(property, from + (endValue - from) * p);
            });
        }

        /// <summary>
        /// Kills the tweens of this component, without callbacks.
        /// </summary>
        public static void DOKill(this Component target)
        {
            TweenRunner.Kill(target);
        }

        /// <summary>
        /// Kills the tweens of this material, without callbacks.
        /// </summary>
        public static void DOKill(this Material target)
        {
            TweenRunner.Kill(target);
        }
    }
}
