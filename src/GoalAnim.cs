/*
 * Drives the animations of one level-goal widget: an intro scale pop, a fly-in from a shared start
 * point, a shake and particle burst for each collected item, and a check mark when the goal is
 * complete. The static s_collectAnimCount tracks hit shakes still running across all goals, so the
 * completion effect waits until they end. Init must run first, because every other method uses the
 * child references it finds.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//动画管理
namespace IxroLia
{
    public class GoalAnim
    {
        public Transform goalPos;
        public RectTransform rectTransform;
        public GameObject effect;
        public GameObject complete;
        public Image goalImage;
        public Text goalsTxt;
        public ParticleSystem[] effects;
        public ParticleSystem[] checkEffects;

        public Transform baseTran;

        /// <summary>
        /// Shared by every GoalAnim. It rises when a hit shake starts and falls when one completes
        /// or is replaced, so it counts the shakes still running.
        /// </summary>
        public static int s_collectAnimCount = 0;

        public int CollectCount = 0;

        private int _index;
        private Tween _hitAnimation;
        private Vector3 backUpPos;
        /// <summary>
        /// StartFly reads the entry at _index, so only goal indices 0 to 3 are valid.
        /// </summary>
        public static Vector3[] startPos = new Vector3[4];

        /// <summary>
        /// Finds the goal, count, complete and Daojushouji_Star children by name. It also remembers
        /// the goal's parent so ResetLayer can put the widget back after the fly-in.
        /// </summary>
        public void Init(Transform goal, int i)
        {
            _index = i;
            goalPos = goal;
            goalImage = goal.Find("goal").GetComponent<Image>();
            goalsTxt = goal.Find("count").GetComponent<Text>();
            complete = goal.Find("complete").gameObject;
            rectTransform = goalPos.GetComponent<RectTransform>();

            effect = goal.Find("Daojushouji_Star").gameObject;
            effects = effect.GetComponentsInChildren<ParticleSystem>();
            checkEffects = complete.GetComponentsInChildren<ParticleSystem>();
            _hitAnimation = null;
            complete.SetActive(false);
            baseTran = goal.parent;
        }

        public void OnGoalComplete()
        {
            TaskManager.Instance.StartNormalCoroutine(ShowCheckEffect());
        }

        IEnumerator ShowCheckEffect()
        {
            // Waits frame by frame until no goal has a hit shake running, so the check mark does
            // not overlap a shake.
            while (s_collectAnimCount > 0)
            {
                yield return null;
            }

            // Here and below, every duration is multiplied by the game speed TimeScale.
            yield return TaskManager.Instance.GetWaitForSecond(0.1f * GameSpeedManager.Instance.TimeScale);
            SoundManager.Instance.Play(SoundType.Game_CompleteTarget, PlayMode.LATEST);
            goalsTxt.gameObject.SetActive(false);
            complete.SetActive(true);
            // The check starts at three times its size and shrinks to 1 with an OutBack overshoot
            // of 2. The check particles fire 0.1 scaled seconds in.
            complete.transform.localScale = 3 * Vector3.one;
            var seq = DOTween.Sequence();
            var scaleTween = complete.transform.DOScale(1, 0.3f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.OutBack);
            scaleTween.easeOvershootOrAmplitude = 2;
            seq.Append(scaleTween);
            seq.InsertCallback(0.1f * GameSpeedManager.Instance.TimeScale, PlayCheck);
        }

        public void PlayCheck()
        {
            foreach (var item in checkEffects)
            {
                item.Stop();
                item.Clear();
                item.Play();
            }
        }

        public void Play()
        {
            // Counted on every call. If a shake is already running, the count is lowered again at
            // once, because a shake killed without completing never reaches ResetHitAnimation, and
            // that keeps one count per running shake.
            s_collectAnimCount++;
            effect.gameObject.SetActive(true);

            if (_hitAnimation == null)
            {
                _hitAnimation = goalImage.transform.DOShakeScale(0.22f * GameSpeedManager.Instance.TimeScale, 0.2f, 10, 90f, true).OnComplete(ResetHitAnimation);
            }
            else
            {
                s_collectAnimCount--;
                // Scale is reset before the kill because the interrupted shake would leave the
                // image at a mid-shake size.
                goalImage.transform.localScale = Vector3.one;
                _hitAnimation.Kill(false);
                _hitAnimation = goalImage.transform.DOShakeScale(0.22f * GameSpeedManager.Instance.TimeScale, 0.2f, 10, 90f, true).OnComplete(ResetHitAnimation);
            }

            foreach (var item in effects)
            {
                item.Stop();
                item.Clear();
                item.Play();
            }
        }

        /// <summary>
        /// The same particle burst as Play, but with no shake and no counter change. StartFly calls
        /// it when the flight lands.
        /// </summary>
        public void SimplePlay()
        {
            effect.gameObject.SetActive(true);

            foreach (var item in effects)
            {
                item.Stop();
                item.Clear();
                item.Play();
            }
        }

        public void SimpleShow()
        {
            rectTransform.gameObject.SetActive(true);
            SimplePlay();
        }

        void ResetHitAnimation()
        {
            _hitAnimation = null;
            s_collectAnimCount--;
        }

        public void ShowGoal()
        {
            rectTransform.gameObject.SetActive(true);
            // Example: with two or more goals, the widget grows from 0.1 to 1.0 and settles at
            // 0.8. With one goal, it grows to 1.2 and settles at 1.0.
            rectTransform.localScale = Vector3.one * 0.1f;

            var seq = DOTween.Sequence();

            int allGoalCount = LevelManager.Instance.goalCounts.Length;
            var bigScale = 1.2f;
            if (allGoalCount >= 2)
            {
                bigScale = 1f;
            }

            var normalScale = 1f;
            if (allGoalCount >= 2)
            {
                normalScale = 0.8f;
            }

            seq.Append(rectTransform.DOScale(bigScale, 0.3f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.OutCubic));
            seq.Append(rectTransform.DOScale(normalScale, 0.1f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.OutCubic)).AppendCallback(() =>
            {
                seq = null;
            });
        }

        public void StartFly()
        {
            // Moves the goal onto the top UI layer, jumps it to its shared start point, and flies
            // it back to the local position it had before.
            LayerManager.Instance.ChangeLayer(goalPos, GameLayer.UITOP2);
            backUpPos = rectTransform.transform.localPosition;
            rectTransform.transform.position = startPos[_index];
            rectTransform.gameObject.SetActive(true);

            var seq = DOTween.Sequence();

            var startLocalPos = rectTransform.transform.localPosition;
            var index = _index;
            // This stays 0, so time is 0.075 * 1.8 = 0.135 before scaling.
            int middle2EndIndex = 0;
            if (index > 0)
            {
                // Later goals start 0.035 scaled seconds apart. For example, index 2 waits 0.07.
                seq.SetDelay(index * 0.035f * GameSpeedManager.Instance.TimeScale);
            }

            var endLocalPos1 = startLocalPos;
            var endLocalPos2 = backUpPos;
            // The curve's control point sits (1.8 + index) * 80 units below the start. For
            // example, index 0 gives 144 units and index 1 gives 224.
            endLocalPos1.y -= (1.8f + _index) * 80f;

            var time = 0.075f * (1.8f + middle2EndIndex);
            var middle1Pos = endLocalPos1;
            // The sideways offset is a quarter of the horizontal gap but at least 48 units either
            // way. For example, a gap of 100 gives 25, which is raised to 48, and a gap of -400
            // gives -100, which is kept.
            float offsetx = (endLocalPos1.x - endLocalPos2.x) / 4f;
            if (offsetx < 0)
            {
                if (offsetx > -1 * 48)
                {
                    offsetx = -1 * 48f;
                }
            }
            else
            {
                if (offsetx < 1 * 48)
                {
                    offsetx = 1 * 48f;
                }
            }

            middle1Pos.x -= offsetx;
            // Because of operator precedence and middle2EndIndex being 0, this lowers the point by
            // only 0.5.
            middle1Pos.y -= 0.5f + middle2EndIndex * 1f * 80f;
            // The curve lasts 0.045 scaled seconds for every 80 units of path length through the
            // control point.
            var curveTime = 0.045f * (Vector3.Distance(startLocalPos, middle1Pos) + Vector3.Distance(endLocalPos2, middle1Pos)) / 80f * GameSpeedManager.Instance.TimeScale;

            var tween1 = rectTransform.DOLocalMove(endLocalPos2, time * GameSpeedManager.Instance.TimeScale, false).SetEase(Ease.Linear);
            // The curve task runs beside the sequence. The interval after tween1 stretches the
            // sequence to the curve's length, so SimplePlay fires when the curve ends.
            TaskManager.Instance.CreateTask(GameTools.CurveToGlobal(rectTransform, middle1Pos, endLocalPos2, curveTime), null, true);
            seq.Append(tween1);
            seq.AppendInterval(curveTime - time * GameSpeedManager.Instance.TimeScale);
            seq.AppendCallback(SimplePlay);
            // The goal stays on the top layer for 1.2 scaled seconds after the burst, then
            // ResetLayer reparents it.
            seq.AppendInterval(1.2f * GameSpeedManager.Instance.TimeScale);
            seq.AppendCallback(ResetLayer);
        }

        public void ResetLayer()
        {
            goalPos.SetParent(baseTran);
        }

        public void HideGoal()
        {
            rectTransform.gameObject.SetActive(false);
        }
    }
}
