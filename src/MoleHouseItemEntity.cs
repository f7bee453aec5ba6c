/*
 * Drives the mole animation on this house entity with one polling coroutine per binding. OnBind
 * restarts the coroutine and queues the Up trigger. The coroutine fires whatever trigger m_PlayAni
 * holds, then counts m_WaitTime down in steps of 0.02 and queues Idle when it runs out, so the
 * mole keeps idling at random intervals. PlayDestory queues Down, which fires once and ends the
 * coroutine, and OnRemove stops the coroutine outright.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 地精房子
/// </summary>
namespace IxroLia
{
    public class MoleHouseItemEntity : BaseItemEntity
    {
        Animator m_Ani;
        const string m_Up = "Up";
        const string m_Down = "Down";
        const string m_Idle = "Idle";

        const float m_UpTime = 1f;
        const float m_IdleTime = 2f;
        const float m_DownTime = 1f;
        /// <summary>
        /// Countdown in seconds until the next Idle trigger, reduced by 0.02 on each coroutine
        /// tick.
        /// </summary>
        public float m_WaitTime = 0;     //记录状态改变后时间已了多少   

        /// <summary>
        /// Trigger waiting to be fired on the next tick; null means nothing is queued and the
        /// countdown runs instead.
        /// </summary>
        string m_PlayAni = null;
        CoroutineTask m_Task;

        public override void Init()
        {
            base.Init();
            m_Ani = container.Find("YanshuComp").GetComponent<Animator>();

        }

        public override void OnBind()
        {
            base.OnBind();
            // Stopping the old task first keeps a single coroutine driving the animator when the
            // entity is bound again.
            if (m_Task != null)
            {
                TaskManager.Instance.StopTask(m_Task);
            }
            m_Task = TaskManager.Instance.CreateTask(AnimationShow());
            m_PlayAni = MoleHouseItemEntity.m_Up;
        }

        IEnumerator AnimationShow()
        {
            while (true)
            {
                if (m_PlayAni != null)
                {
                    m_Ani.SetTrigger(m_PlayAni);
                    //每种状态执行后会执行一次
                    switch (m_PlayAni)
                    {
                        case MoleHouseItemEntity.m_Up:
                            m_PlayAni = null;
                            // Example: a random roll of 1.5 gives 2.5, which is about 125 ticks of
                            // 0.02 before Idle fires.
                            m_WaitTime = m_UpTime + Random.Range(0f, 3f);
                            break;
                        case MoleHouseItemEntity.m_Down:
                            m_PlayAni = null;
                            yield break;
                        case MoleHouseItemEntity.m_Idle:
                            m_PlayAni = null;
                            m_WaitTime = m_IdleTime + Random.Range(0f, 3f);
                            break;
                    }
                }
                else
                {
                    m_WaitTime -= 0.02f;
                    if (m_WaitTime <= 0)
                    {
                        m_PlayAni = MoleHouseItemEntity.m_Idle;
                    }
                }
                yield return TaskManager.Instance.GetWaitForSecond(0.02f);
            }
        }

        public void Refresh()
        {
            m_PlayAni = m_Up;
            m_WaitTime = Time.time + m_UpTime + Random.Range(0f, 3f);
        }

        public void PlayDestory()
        {
            m_PlayAni = m_Down;
        }

        public override void OnRemove()
        {
            base.OnRemove();
            if (m_Task != null)
            {
                TaskManager.Instance.StopTask(m_Task);
            }
        }
    }
}
