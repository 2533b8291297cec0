/*
 * Moves a UI element's anchors inside the screen insets chosen by SpecialScreenAdapter. Awake
 * caches this RectTransform and the RectTransform of the nearest Canvas on this object or its
 * ancestors. Start applies the insets once, so SpecialScreenAdapter.ReadSpecialScreen has to run
 * before Start for anything to change. Only anchorMin and anchorMax are rewritten, and offsets are
 * left as they are. A static CustomAdapter, when set, replaces the built-in calculation for every
 * instance.
 */
using System;
using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// 刘海屏，tvos等屏幕安全区域屏幕适配脚本
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class SpecialScreenAdapterBhvr : MonoBehaviour
    {
        /// <summary>
        /// 自定义适配方案，target:子Rect,boarder:根Canvas Rect
        /// </summary>
        public static System.Action<RectTransform, RectTransform> CustomAdapter = null;

        protected RectTransform m_rectTrans = null;
        protected RectTransform m_rootCanvasRect = null;
        
        /// <summary>
        /// 适配方案
        /// </summary>
        public SpecialScreenAdapterPoint m_adapterPoint;
        
        protected virtual void Awake()
        {
            m_rectTrans = this.GetComponent<RectTransform>();

            Canvas canvas = this.GetComponentInParent<Canvas>();
            if (canvas)
            {
                m_rootCanvasRect = canvas.GetComponent<RectTransform>();
            }
        }

        protected virtual void Start()
        {
            this.OnUpdateAdapter();
        }

        protected virtual void OnDestroy()
        {

        }

        protected virtual void OnEnable()
        {

        }

        protected virtual void OnDisable()
        {

        }

        /// <summary>
        /// Insets are fractions of the canvas size, so they are rescaled to fractions of the
        /// parent. Example: with canvas width 1000, parent width 500 and a left inset of 0.04, the
        /// anchor is 0.04 * 2 = 0.08. That is 40 units of the parent, the same 40 units as on the
        /// canvas.
        /// </summary>
        protected virtual void OnUpdateAdapter()
        {
            if (null == CustomAdapter)
            {
                if (m_rectTrans && m_rootCanvasRect && SpecialScreenAdapter.CurAdapterRect != Vector4.zero)
                {
                    Vector2 rectSize = m_rootCanvasRect.rect.size;
                    // Without a RectTransform parent the canvas size is used, which makes the
                    // ratio 1.
                    Vector2 parentSize = m_rectTrans.parent as RectTransform != null ? (m_rectTrans.parent as RectTransform).rect.size : rectSize;
                    Vector2 maxValue = m_rectTrans.anchorMax;
                    Vector2 minValue = m_rectTrans.anchorMin;
                
                    bool leftFlag = (m_adapterPoint & SpecialScreenAdapterPoint.Left) == SpecialScreenAdapterPoint.Left;
                    bool rightFlag = (m_adapterPoint & SpecialScreenAdapterPoint.Right) == SpecialScreenAdapterPoint.Right;
                    bool downFlag = (m_adapterPoint & SpecialScreenAdapterPoint.Bottom) == SpecialScreenAdapterPoint.Bottom;

                    // Left and right together stretch the element between both insets, while a
                    // single side pins both horizontal anchors to that inset line. Bottom pins
                    // both vertical anchors to the bottom inset line. Axes whose flags are not set
                    // keep their current anchors.
                    if (leftFlag && rightFlag)
                    {
                        minValue.x = SpecialScreenAdapter.CurAdapterRect.x * (rectSize.x / parentSize.x);
                        maxValue.x = 1 - SpecialScreenAdapter.CurAdapterRect.z * (rectSize.x / parentSize.x);
                    }
                    else if (leftFlag)
                    {
                        minValue.x = maxValue.x = SpecialScreenAdapter.CurAdapterRect.x * (rectSize.x / parentSize.x);
                    }
                    else if (rightFlag)
                    {
                        minValue.x = maxValue.x = 1 - SpecialScreenAdapter.CurAdapterRect.z * (rectSize.x / parentSize.x);
                    }
                    if (downFlag)
                    {
                        minValue.y = maxValue.y = SpecialScreenAdapter.CurAdapterRect.y * (rectSize.y / parentSize.y);
                    }

                    m_rectTrans.anchorMax = maxValue;
                    m_rectTrans.anchorMin = minValue;
                }
            }
            else
            {
                // The callback also runs when no Canvas was found, in which case its second
                // argument is null.
                CustomAdapter(m_rectTrans, m_rootCanvasRect);
            }
        }
    }
}
