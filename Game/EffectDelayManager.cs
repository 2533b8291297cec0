/*
 * Runs callbacks once a delay has passed in accumulated frame time, through a single instance that
 * is created on first use and kept across scene loads. DelayDo only queues a request. Each Update
 * then moves the queued requests into the active list, advances every one of them, and runs and
 * drops those whose time is up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EffectDelayManager : MonoBehaviour
{

    protected static EffectDelayManager mInstance;

    public static EffectDelayManager Ins
    {
        get
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("EffectDelayManager");
                mInstance = go.AddComponent<EffectDelayManager>();
                DontDestroyOnLoad(go);
            }

            return mInstance;
        }
    }

    private List<EffectDelayAction> m_list = new List<EffectDelayAction>();
    private Queue<EffectDelayAction> m_add = new Queue<EffectDelayAction>();
    private Queue<EffectDelayAction> m_remove = new Queue<EffectDelayAction>();

    private float deltatime = 0.03f;

    private class EffectDelayAction
    {
        public float m_delay;
        public float m_time;
        public Action m_action;

        public EffectDelayAction(float delay, Action action)
        {
            m_delay = delay;
            m_time = 0;
            m_action = action;
        }
    }

    public void DelayDo(float time, Action action)
    {
        m_add.Enqueue(new EffectDelayAction(time, action));
    }

    void Update()
    {
        // A frame of 0.09 s or longer reuses the previous step, so a 0.5 s stall advances timers
        // only by the last short step (0.03 s at start).
        if (Time.deltaTime < 0.09f)
        {
            deltatime = Time.deltaTime;
        }

        // New requests join only here, so a callback that calls DelayDo never changes m_list while
        // ForEach walks it.
        while (m_add.Count > 0)
        {
            m_list.Add(m_add.Dequeue());
        }

        m_list.ForEach(eda =>
        {
            eda.m_time += deltatime;
            // A delay of zero or less fires on the first Update that sees it.
            if (eda.m_time >= eda.m_delay)
            {
                eda.m_action();
                m_remove.Enqueue(eda);
            }
        });

        while (m_remove.Count > 0)
        {
            m_list.Remove(m_remove.Dequeue());
        }
    }
}
