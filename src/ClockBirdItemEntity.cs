/*
 * Plays the clock bird's house, two doors and bird through four Animators found in Init. OnBind
 * hides the bird and stops any task left from a previous binding. Refresh with a count of 1 runs
 * ShowBird, which opens the doors, reveals the bird and then hands over to RandomIdle. m_Task
 * holds the running coroutine so OnBind and OnRemove can stop it.
 */
using UnityEngine;

namespace IxroLia
{
    public class ClockBirdItemEntity : BaseItemEntity
    {
        private static string m_ShowStr = "Show";
        private static string m_IdleStr = "Idle";
        private static string m_HouseIdleStr = "Shake";
        private Animator m_House;
        private Animator m_Door1;
        private Animator m_Door2;
        private Animator m_Bird;
        private Coroutine m_Task;
        public ClockBirdItemEntity()
        {
        }
        public override void Init()
        {
            base.Init();

            m_House = container.Find("Container/Door").GetComponent<Animator>();
            m_Door1 = container.Find("Container/Door/Bird_Door").GetComponent<Animator>();
            m_Door2 = container.Find("Container/Door/Bird_Door01").GetComponent<Animator>();
            m_Bird = container.Find("Container/Bird").GetComponent<Animator>();
        }

        public override void OnBind()
        {
            base.OnBind();
            // Disabling the animator and zeroing the scale keep the bird hidden until ShowBird
            // enables it.
            m_Bird.enabled = false;
            m_Bird.transform.localScale = Vector3.zero;
            GameTools.Init(this.container);
            if (m_Task != null)
            {
                TaskManager.Instance.StopCoroutine(m_Task);
                m_Task = null;
            }
        }

        public void Refresh(int count)
        {
            // Counts other than 1 leave the house as it is.
            if (count == 1)
            {
                m_Task = TaskManager.Instance.StartNormalCoroutine(this.ShowBird());
            }
        }

        private System.Collections.IEnumerator ShowBird()
        {
            m_Door1.SetTrigger(m_ShowStr);
            m_Door2.SetTrigger(m_ShowStr);
            m_House.SetTrigger(m_HouseIdleStr);
            // The bird appears 0.167 s after the doors start opening, and starts idling after
            // another 0.5 s.
            yield return TaskManager.Instance.GetWaitForSecond(0.167f);
            m_Bird.enabled = true;
            m_Bird.SetTrigger(m_ShowStr);
            yield return TaskManager.Instance.GetWaitForSecond(0.5f);
            
            // Replaces m_Task with the idle loop so that loop can still be stopped.
            m_Task = TaskManager.Instance.StartNormalCoroutine(this.RandomIdle());
        }

        private System.Collections.IEnumerator RandomIdle()
        {
            m_Bird.SetTrigger(m_IdleStr);
            // Loops while the container is active, firing Idle every 1 to 3 seconds at random.
            while (this.container.gameObject.activeSelf)
            {
                var time = Random.Range(1f, 3f);
                
                yield return TaskManager.Instance.GetWaitForSecond(time);
                
                m_Bird.SetTrigger(m_IdleStr);
            }
        }

        public override void OnRemove()
        {
            // Stopped before the base removal so the loop no longer fires triggers on a removed
            // entity.
            if (m_Task != null)
            {
                TaskManager.Instance.StopCoroutine(m_Task);
                m_Task = null;
            }
            base.OnRemove();
        }
    }
}
