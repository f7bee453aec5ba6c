/*
 * Renders the balloon generator. Init collects five hidden balloon children as a small pool and
 * finds the nozzle's Animator. OnBind turns the nozzle to match the item's _direction. ShowAnim
 * stores the throw endpoints and queues a task that passes them to AnimationManager. Refresh maps
 * the generator's State_ constants to the open and closed clips. FindCanUseQiQiuTrans hands out an
 * inactive balloon from the pool.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace IxroLia
{
    public class BalloonGeneratorItemEntity : ItemEntity
    {
        Animator animator;
        Transform daQiTong;
        Transform daQiTongComp;

        Cell fromCell;
        Cell toCell;
        Direction direction;

        string anim_open = "Daqitong";
        string anim_closed = "Daqitong01";

        public List<Transform> qiQiuTransList = new List<Transform>();

        /// <summary>
        /// Init expects this many children, named Qiqiu0 and upward. Each one must exist, because
        /// the result of Find is dereferenced.
        /// </summary>
        int qiQiuCount = 5;

        public override void Init()
        {
            base.Init();

            for (int i = 0; i < qiQiuCount; i++)
            {
                string qiuPath = "Qiqiu" + i;
                Transform t = this.transform.Find(qiuPath).transform;
                qiQiuTransList.Add(t);
                // Every balloon starts inactive, so the pool treats all of them as free.
                t.gameObject.SetActive(false);
            }

            daQiTong = container.transform.Find("Daqitong").transform;
            daQiTongComp = daQiTong.Find("Comp");
            animator = daQiTongComp.Find("Daqitong").GetComponent<Animator>();
        }

        public override void OnBind()
        {
            base.OnBind();

            BalloonGeneratorItem generator = item as BalloonGeneratorItem;
            Direction headDirection = generator._direction;
            // Left and Right tilt the nozzle by 45° and -45° around Z and lower it by 6. Down
            // flips it 180° around X and lowers it by 7. Up and any other value keep zero rotation
            // at -7.
            if (headDirection == Direction.Left)
            {
                daQiTongComp.transform.localEulerAngles = new Vector3(0, 0, 45f);
                daQiTong.transform.localPosition = new Vector3(0, -6, 0);
            }
            else if (headDirection == Direction.Right)
            {
                daQiTongComp.transform.localEulerAngles = new Vector3(0, 0, -45f);
                daQiTong.transform.localPosition = new Vector3(0, -6, 0);
            }
            else if (headDirection == Direction.Down)
            {
                daQiTong.transform.localPosition = new Vector3(0, -7, 0);
                daQiTongComp.transform.localEulerAngles = new Vector3(180, 0, 0);
            }
            else
            {
                daQiTong.transform.localPosition = new Vector3(0, -7, 0);
                daQiTongComp.transform.localEulerAngles = Vector3.zero;
            }
        }

        public void ShowAnim(Cell from, Cell to, Direction direction)
        {
            fromCell = from;
            toCell = to;
            // PlayOpenAnim2Throw reads these fields when its task runs.
            this.direction = direction;

            TaskManager.Instance.CreateTask(PlayOpenAnim2Throw());
        }

        IEnumerator PlayOpenAnim2Throw()
        {
            AnimationManager.Instance.AppendGenerateBallonAnimation(item, fromCell, toCell, direction);
            yield break;
        }

        void PlayAnim(string animName)
        {
            // Toggling the object off and on resets the Animator, so a repeated request restarts
            // the clip from its start.
            animator.gameObject.SetActive(false);
            animator.gameObject.SetActive(true);
            animator.Play(animName);
        }

        #region 动画相关
        public void Refresh(int stage)
        {
            // Idle plays nothing, Throw plays the open clip and Sleep plays the closed one; any
            // other value is ignored.
            if (stage == BalloonGeneratorItem.State_Idle)
            {
            }
            else if (stage == BalloonGeneratorItem.State_Throw)
            {
                PlayAnim(anim_open);
            }
            else if (stage == BalloonGeneratorItem.State_Sleep)
            {
                PlayAnim(anim_closed);
            }
        }

        #endregion

        #region 动画播放池
        public Transform FindCanUseQiQiuTrans()
        {
            // The scan runs from the end, so Qiqiu4 is handed out first. It returns null once all
            // five are active.
            for (int i = qiQiuTransList.Count - 1; i >= 0; i--)
            {
                if (!qiQiuTransList[i].gameObject.activeInHierarchy)
                {
                    return qiQiuTransList[i];
                }
            }
            return null;
        }
        #endregion
    }
}
