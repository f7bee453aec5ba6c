/*
 * Holds a lazily created StoryManager singleton and two helpers that animate a story scene.
 * StoryPart scans a scene node for children named effect1 to effect5 and anim1 to anim5. It hides
 * the effects and wraps each anim node's SkeletonGraphic in a StoryAnim. TryShow then either plays
 * an unlock pulse before revealing, reveals at once, or sets every animation to loop idle.
 * Revealing turns on all effects and starts each StoryAnim's chain, in which every finished
 * one-shot animation picks the next one at random.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    public class StoryManager
    {
        private static StoryManager _stManager;


        private StoryManager()
        {

        }

        /// <summary>
        /// Created on first access; the private constructor makes this the only way to get an
        /// instance.
        /// </summary>
        public static StoryManager Instance
        {
            get
            {
                if (_stManager == null)
                {
                    _stManager = new StoryManager();
                }
                return _stManager;
            }
        }

        public void InitMap()
        {

        }
        private void OnTouchGift(GameObject gameObject)
        {

        }

        private void GetUnlockData()
        {

        }

        private void ShowGift()
        {

        }

        private void TryActiveGift()
        {
        }

        private void ShowOneGift()
        {
        }

        private void LoadMap()
        {
        }

        private void LoadMapSync()
        {
        }


        private void OnPrefabLoaded(AssetBundleData data)
        {
        }

        void OnPrefabLoaded(GameObject prefab)
        {
        }


        private void GetSuitMap()
        {


        }

        public void SetCurItem(Item item)
        {

        }

        public void OnItemGet()
        {

        }

        private void ClearEffect()
        {
        }

        private void ClearItem()
        {

        }

        public void ResetStore()
        {

        }

        private void SetMapConfig()
        {
        }


        public void ShowMap()
        {
        }
        public void PreLoad()
        {
        }

        public void LoadMapNow()
        {
        }

        public void UnLoadMap()
        {
        }

        public void SetStoryParent(Transform sp)
        {
        }

    }
    public class StoryAnim
    {
        Spine.Unity.SkeletonGraphic _animation;
        int animCount;
        const string Anim_1 = "Anim01";
        const string Anim_2 = "Anim02";
        const string Anim_Idle = "idle";

        /// <summary>
        /// A null graphic leaves animCount at 0, which makes Show and ShowIdle do nothing.
        /// Otherwise the Complete handler calls Show again after each animation, so once started
        /// the random chain keeps running.
        /// </summary>
        public void Init(Spine.Unity.SkeletonGraphic graphic)
        {
            _animation = graphic;
            if (_animation != null)
            {
                animCount = graphic.SkeletonData.Animations.Count;
                _animation.AnimationState.Complete += OnShowAniEnd;
            }
            else
            {
                animCount = 0;
            }
        }
        public void OnShowAniEnd(Spine.TrackEntry trackEntry)
        {
            Show();
        }

        /// <summary>
        /// Random.Range(0, 10) gives 0 to 9. With more than two animations in the skeleton, 9 plays
        /// Anim02 (10%), 7 or 8 plays Anim01 (20%) and 0 to 6 plays idle (70%). With exactly two
        /// animations, 9 plays Anim01 and the rest play idle; with one, it always plays idle. Each
        /// plays once on track 0, replacing whatever was there.
        /// </summary>
        public void Show()
        {
            if (animCount == 0)
                return;
            int ran = UnityEngine.Random.Range(0, 10);
            if (animCount > 2)
            {
                if (ran > 8)
                {
                    _animation.AnimationState.SetAnimation(0, Anim_2, false);
                }
                else if (ran > 6)
                {
                    _animation.AnimationState.SetAnimation(0, Anim_1, false);
                }
                else
                {
                    _animation.AnimationState.SetAnimation(0, Anim_Idle, false);
                }
                return;
            }
            if (animCount > 1)
            {
                if (ran > 8)
                {
                    _animation.AnimationState.SetAnimation(0, Anim_1, false);
                }
                else
                {
                    _animation.AnimationState.SetAnimation(0, Anim_Idle, false);
                }
                return;
            }
            _animation.AnimationState.SetAnimation(0, Anim_Idle, false);
        }

        public void ShowIdle()
        {
            if (animCount == 0)
                return;
            _animation.AnimationState.SetAnimation(0, Anim_Idle, true);
        }
    }
    public class StoryPart
    {
        List<GameObject> effects;
        List<StoryAnim> animtions;

        /// <summary>
        /// Upper bound on the numbered children searched for each kind. Names are 1-based, so the
        /// search covers effect1 to effect5.
        /// </summary>
        const int MAX_ELEMENTS = 5;
#pragma warning disable 111, 108
        Transform transBase;
#pragma warning restore 111, 108
        int animCount;
        int effectCount;

        DG.Tweening.Sequence _unLockAnimation;

        public void Init(Transform baseTrans)
        {
            transBase = baseTrans;

            // 显示规则
            if (effects == null)
            {
                effects = new List<GameObject>();
            }
            // The lists are reused and cleared, so calling Init again rebuilds them for the new
            // base transform.
            effects.Clear();
            for (int i = 0; i < MAX_ELEMENTS; i++)
            {
                // Missing numbers are skipped rather than stopping the scan: with only effect1 and
                // effect3 present, effectCount is 2. Found effects start hidden until Show.
                var obj = baseTrans.Find("effect" + (i + 1));
                if (obj != null)
                {
                    effects.Add(obj.gameObject);
                    obj.gameObject.SetActive(false);
                }
            }

            effectCount = effects.Count;


            // 动画
            if (animtions == null)
                animtions = new List<StoryAnim>();
            animtions.Clear();

            for (int i = 0; i < MAX_ELEMENTS; i++)
            {
                var node = baseTrans.Find("anim" + (i + 1));
                if (node != null)
                {
                    // A node without a SkeletonGraphic yields null from GetComponent, so its
                    // StoryAnim stays inert but still counts toward animCount.
                    var skele = node.GetComponent<Spine.Unity.SkeletonGraphic>();
                    var anim = new StoryAnim();
                    anim.Init(skele);
                    animtions.Add(anim);
                }
            }
            animCount = animtions.Count;
        }


        /// <summary>
        /// 解锁动画
        /// </summary>
        private void UnLock()
        {
            // Scales the base up to 1.02 over 0.25 s and back to 1 over 0.35 s, then reveals the
            // part in OnUnLockEnd. The whole pulse takes 0.6 s.
            _unLockAnimation = DG.Tweening.DOTween.Sequence();
            _unLockAnimation.Append(transBase.DOScale(1.02f, 0.25f));
            _unLockAnimation.Append(transBase.DOScale(1f, 0.35f));
            _unLockAnimation.OnComplete(OnUnLockEnd);
        }
        void OnUnLockEnd()
        {

            _unLockAnimation = null;
            Show();
        }
        public void TryShow(bool needUnlock, bool show)
        {
            // needUnlock takes priority over show. With neither set, the animations loop idle and
            // the effects keep their current state.
            if (needUnlock)
            {
                UnLock();
                return;
            }
            if (show)
            {
                Show();
                return;
            }
            ShowIdle();
        }

        /// <summary>
        /// 清理
        /// </summary>
        public void Clear()
        {
            // Killing the pending pulse keeps OnUnLockEnd from firing, so a cleared part does not
            // reveal itself later.
            if (_unLockAnimation != null)
            {
                _unLockAnimation.Kill();
                _unLockAnimation = null;
            }
        }

        /// <summary>
        /// 展示效果
        /// </summary>
        void Show()
        {
            ShowAnim();
            ShowEffect();
        }
        void ShowIdle()
        {
            for (int i = 0; i < animCount; i++)
            {
                var node = animtions[i];
                node.ShowIdle();
            }
        }
        void ShowAnim()
        {
            for (int i = 0; i < animCount; i++)
            {
                var node = animtions[i];
                node.Show();
            }
        }
        void ShowEffect()
        { 
            for (int i = 0; i < effectCount; i++)
            {
                var node = effects[i];
                // Effects are only switched on here; within this class, nothing but Init hides
                // them again.
                node.gameObject.SetActive(true);
            }
        }

    }

}
