/*
 * Drives one prop button of the in-game prop bar. Init finds child objects by fixed names, derives
 * the item type from the slot index and binds click handlers. RefreshState then picks locked or
 * unlocked from the player's level and tutorial flags, and RefreshCount picks one counter:
 * temporary items first, then time-limited items, then the normal bag count. UnLock plays a
 * DOTween sequence that shakes and fades the lock and grows the prop in. OnOneSecondUpdate, called
 * once a second by an owner, ticks the limited-time countdown. Init must run first, because every
 * reference is null until it does.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using DG.Tweening;


namespace IxroLia
{
    //道具按钮
    public class PropItem
    {
        public RectTransform self;//自身
        public GameObject lockIcon;//镣铐
        public Image prop;//道具按钮
        public GameObject count;//道具次数
        public Text countTxt;//道具次数文本
        public GameObject countImg;//无限
        public GameObject lockStartEffect;

        /// <summary>
        /// One-based slot number. Init stores index + 1, so slot 0 becomes 1. PropManager calls
        /// take this value, while the unlock checks use _index - 1.
        /// </summary>
        private int _index;//道具类型
        private EItemType itemType;//道具类型

        /// <summary>
        /// Set by RefreshState and UnLock. While true, RefreshCount and OnItemClick return at once.
        /// </summary>
        public bool isLocked;//是否锁住道具按钮
        public bool isShow;//是否显示道具
        public GameObject count2;//原始背包的道具次数
        public Text countTxt2;//原始背包的道具次数文本

        public GameObject tmpImg;//临时道具

        private GameObject lockEffect;//破损特效
        private GameObject lockImage; //破损锁图片
        public GameObject limitBgGo;//道具限时倒计时区域
        private Image limitBgImg;//限时道具显示剩余时间的背景
        private Text limitTimeTxt;//道具剩余时间文本
        private Image limitTimeIcon;//时钟图标
        /// <summary>
        /// Integer value of itemType, fixed at Init. It is the key for DBLimitItemMgr and ConfItem
        /// lookups.
        /// </summary>
        private int originalId;
        /// <summary>
        /// Read and cleared only by the five-step click: a click needs it true and sets it false,
        /// so each later use needs outside code to set it true again.
        /// </summary>
        public bool canUse = false;
        public Image outLine;

        private Text unlockLevel;

        private GameObject ProTipEffect;//提示道具震动特效

        //初始化
        public void Init(Transform item, int index)
        {
            // Every child name looked up below must exist. Transform.Find returns null for a
            // missing child, and the following .gameObject or GetComponent call then throws.
            self = item.GetComponent<RectTransform>();
            self.GetComponent<Image>().raycastTarget = true;
            lockIcon = item.Find("lock").gameObject;
            lockImage = lockIcon.transform.Find("Image").gameObject;
            prop = item.Find("prop").GetComponent<Image>();
            count = item.Find("count").gameObject;
            countImg = count.transform.Find("plus").gameObject;
            countTxt = count.transform.Find("txt").GetComponent<Text>();
            lockStartEffect = item.Find("PropStart_FX").gameObject;
            lockStartEffect.SetActive(false);
            ProTipEffect = item.Find("PropTips_FX").gameObject;
            lockEffect = item.Find("lock1").gameObject;
            lockEffect.SetActive(false);

            // Example: slot index 2 gives _index 3, and PropManager.GetItemType(3) fixes itemType
            // for the life of this object.
            _index = index + 1;
            itemType = PropManager.GetItemType(_index);
            originalId = (int)itemType;

            count2 = item.Find("count2").gameObject;
            tmpImg = item.Find("tmp").gameObject;
            countTxt2 = count2.transform.Find("txt").GetComponent<Text>();
            limitBgGo = item.Find("limitBg").gameObject;
            limitBgGo.SetActive(false);
            limitBgImg = item.Find("limitBg").GetComponent<Image>();
            limitTimeTxt = item.Find("limitBg/time").GetComponent<Text>();
            limitTimeIcon = item.Find("limitBg/ico").GetComponent<Image>();

            unlockLevel = item.Find("unlockLevel").GetComponent<Text>();
            unlockLevel.gameObject.SetActive(false);
            // Example: index 2 maps to UnlockGloveLevel 18, giving "18关"; any index above 4 gives
            // "0关".
            unlockLevel.text = GetUnlockLevel(index) + "关";
            // Both the slot root and the prop image are bound, so a click on either reaches
            // OnItemClick.
            EventTriggerListener.BindClicked(item.gameObject, OnItemClick);
            EventTriggerListener.BindClicked(prop.gameObject, OnItemClick);
            isShow = false;
        }

        //震动特效
        public void Shake()
        {
            // The effect object is switched on before PlayEffect so it is active when playback
            // starts.
            ProTipEffect.SetActive(true);
            GameTools.PlayEffect(ProTipEffect);
        }

        //解锁
        public void UnLock(Action callBack = null)
        {
            // Timing: each shake group runs 0.035 + 0.07 + 0.035 s twice (0.28 s), and two groups
            // end at 0.56 s. The lock then grows for 0.2 s, then shrinks for 0.8 s while fade and
            // prop growth run 0.5 s each, so callBack fires at about 1.56 s.
            unlockLevel.gameObject.SetActive(false);

            Sequence propSequence = DOTween.Sequence();

            //道具图片显示为小图
            prop.transform.localScale = Vector3.one * 0.1f;
            prop.gameObject.SetActive(true);
            //道具剩余次数
            count.gameObject.SetActive(false);

            Transform lockImageTransform = lockImage.transform;

            //镣铐抖动
            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, 10f), 0.035f));
            // Join runs the scale tween alongside the rotation just appended, so it adds no time.
            propSequence.Join(lockImageTransform.DOScale(0.97f, 0.035f));
            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, -10f), 0.07f));
            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, 0), 0.035f));

            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, 10f), 0.035f));
            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, -10f), 0.07f));
            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, 0), 0.035f));
            propSequence.Join(lockImageTransform.DOScale(1f, 0.035f));


            //震动
            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, 10f), 0.035f));
            propSequence.Join(lockImageTransform.DOScale(0.97f, 0.035f));
            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, -10f), 0.07f));
            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, 0), 0.035f));

            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, 10f), 0.035f));
            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, -10f), 0.07f));
            propSequence.Append(lockImageTransform.DOLocalRotate(new Vector3(0, 0, 0), 0.035f));
            propSequence.Join(lockImageTransform.DOScale(1f, 0.035f));

            // lockEffect is switched on and played at 0.6 s, and switched off again once the
            // whole sequence has completed.
            propSequence.InsertCallback(0.6f, () =>
            {
                //震动完成把镣铐道具隐藏
                lockImage.SetActive(false);
                //播放解锁特效
                lockEffect.SetActive(true);
                GameTools.PlayEffect(lockEffect);
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Botton_UnlockProp);
            });
            propSequence.OnComplete(() => { lockEffect.SetActive(false); });

            // GetComponentInChildren checks lockIcon itself before its children and returns the
            // first Image it finds; that Image is faded to zero alpha.
            Image image = lockIcon.GetComponentInChildren<Image>();
            propSequence.Append(lockIcon.transform.DOScale(1.2f, 0.2f).SetEase(Ease.OutQuad));
            propSequence.Append(lockImageTransform.DOScale(0, 0.8f).SetEase(Ease.OutQuad));
            propSequence.Join(image.DOColor(new Color(1, 1, 1, 0), 0.5f).SetEase(Ease.OutQuad));
            propSequence.Join(prop.transform.DOScale(1, 0.5f).SetEase(Ease.InOutQuad));
            propSequence.AppendCallback(() =>
            {
                if (callBack != null)
                {
                    callBack();
                }
            });
            // Cleared as soon as the sequence is built, not when it finishes, so clicks reach
            // OnItemClick while the animation is still playing.
            isLocked = false;
        }

        //锁住道具
        public void LockState()
        {
            // The counters are hidden and the unlock-level label set up in Init is shown instead.
            count.SetActive(false);
            count2.SetActive(false);
            tmpImg.SetActive(false);
            unlockLevel.gameObject.SetActive(true);
        }


        //刷新道具次数
        public void RefreshCount()
        {
            // Temporary items take priority. With a positive count, count2 and the tmp badge show,
            // and the prop pops to 1.4x and back over 0.4 s on every call. With zero or less,
            // NormalState decides.
            if (isLocked) return;

            int index = _index - 1;
            int itemCount = PropManager.Instance.GetTmpItemCount(_index);

            //有临时道具
            if (itemCount > 0)
            {
                count2.SetActive(true);
                tmpImg.gameObject.SetActive(true);
                count.SetActive(false);
                limitBgGo.SetActive(false);
                countTxt2.text = StrTools.GetNumStr(itemCount);
                Sequence propSequence = DOTween.Sequence();
                propSequence.Append(prop.transform.DOScale(1.4f, 0.2f).SetEase(Ease.OutQuad));
                propSequence.Append(prop.transform.DOScale(1f, 0.2f).SetEase(Ease.OutQuad));
            }
            else
            {
                tmpImg.gameObject.SetActive(false);
                NormalState();
            }
        }
        //正常状态
        private void NormalState()
        {
            // Three outcomes. If an original limited item exists, count2 and the countdown area
            // show the limited count. Otherwise a bag count of zero or less shows the plus icon,
            // except for FiveStep, which shows the number. A positive count shows its number.
            EItemType item = PropManager.GetItemType(_index);
            DBLimitItemMgr limitdbItem = DBLimitItemMgr.Instance;
            if (limitdbItem.HasOriginalItem(originalId))
            {
                count.SetActive(false);

                count2.SetActive(true);
                limitBgGo.SetActive(true);
                countImg.gameObject.SetActive(false);
                countTxt.gameObject.SetActive(true);
                int itemCount = RealBagUtil.GetLimitItemCount(item);
                countTxt2.text = StrTools.GetNumStr(itemCount);
            }
            else
            {
                int itemCount = Bag.Inst.GetItemCount(item);

                if (itemCount <= 0)
                {
                    count.SetActive(true);

                    count2.SetActive(false);
                    limitBgGo.SetActive(false);

                    if (item != EItemType.FiveStep)
                    {
                        countImg.gameObject.SetActive(true);
                        countTxt.gameObject.SetActive(false);
                    }
                    else
                    {
                        countImg.gameObject.SetActive(false);
                        countTxt.gameObject.SetActive(true);
                        //五步次数刷新
                        countTxt.text = StrTools.GetNumStr(itemCount);
                    }
                }
                else
                {
                    count.SetActive(true);
                    count2.SetActive(false);
                    limitBgGo.SetActive(false);

                    countImg.gameObject.SetActive(false);
                    countTxt.gameObject.SetActive(true);
                    //刷新次数
                    countTxt.text = StrTools.GetNumStr(itemCount);
                }
            }
        }
        //计时
        public void OnOneSecondUpdate()
        {
            // Runs only while the countdown area is active, which NormalState's limited-item
            // branch arranges.
            if (!limitBgGo.activeSelf) return;
            //检查限时道具的时间
            DBLimitItemMgr limitdbItem = DBLimitItemMgr.Instance;
            int seconds = limitdbItem.GetExpireTime(originalId);
            // Zero or more means time remains. A negative value means expired: a tip is scheduled,
            // prop use is cancelled and RefreshCount runs again. If that hides limitBgGo, later
            // ticks stop here.
            if (seconds >= 0)
            {
                SetLimitTimeCount();
                SetLimitTimeAndImg(seconds);
            }
            else
            {
                TaskManager.Instance.CreateTask(ShowTip());
                PropManager.Instance.CancelUsePro();
                RefreshCount();
            }
        }

        private IEnumerator ShowTip()
        {
            // Waits TaskManager.PointFiveSeconds before showing the tip, then fills the localized
            // template's {0} with the item's configured name.
            yield return TaskManager.PointFiveSeconds;
            ConfItem conf = ConfItem.Get(originalId);
            SimpleTipPanel.Show(string.Format(PackagedLanguage.Item_time_01_toString(), conf.itemName));
        }


        //根据时间和规则显示道具背景和图片
        private void SetLimitTimeAndImg(int seconds)
        {
            //显示无限道具区域倒计时时间
            string txt = UITool.FormatTimeLeft(seconds, ":", false);

            string icon = GameConst.LIMIT_BG_2;
            // The clock icon shows when under one hour (3600 s) or at one day (86400 s) or more.
            // Example: 1800 s or 90000 s shows the icon with the text offset right, while 7200 s
            // hides it and centres the text.
            if (seconds < 60 * 60 || seconds >= 24 * 60 * 60)
            {
                limitTimeIcon.gameObject.SetActive(true);
                limitTimeIcon.transform.localPosition = new Vector3(-36, 4, 0);
                limitTimeTxt.transform.localPosition = new Vector3(13, 4, 0);
            }
            else
            {
                limitTimeIcon.gameObject.SetActive(false);
                limitTimeTxt.transform.localPosition = new Vector3(0, 4, 0);
            }
            // Overwrites the earlier value, so the background sprite is game_icon_restrict in
            // every case.
            icon = "game_icon_restrict";

            UITool.ChangeImage(limitBgImg, icon);
            limitTimeTxt.text = txt;
        }

        //刷新无限图标剩余道具数量
        private void SetLimitTimeCount()
        {
            // Uses the same item type as NormalState's limited branch, so the tick updates the
            // number that branch set.
            int itemCount = RealBagUtil.GetLimitItemCount(itemType);
            countTxt2.text = StrTools.GetNumStr(itemCount);
        }


        //刷新状态
        public void RefreshState()
        {
            // Restores the scale, visibility and alpha that UnLock's sequence changed, so a slot
            // can show as locked and be unlocked again.
            lockIcon.transform.localScale = Vector3.one;
            lockImage.SetActive(true);
            lockImage.transform.localScale = Vector3.one;
            lockImage.GetComponent<Image>().color = new Color(1, 1, 1, 1);

            prop.transform.localScale = Vector3.one;
            prop.gameObject.SetActive(true);

            int index = _index - 1;
            // ShowNormalState takes the zero-based slot index.
            if (ShowNormalState(index))
            {
                lockIcon.gameObject.SetActive(false);
                isLocked = false;
                RefreshCount();
            }
            else
            {
                prop.gameObject.SetActive(false);
                lockIcon.gameObject.SetActive(true);
                isLocked = true;
                LockState();
            }
        }
        //切换为正常状态
        private bool ShowNormalState(int index)
        {
            // The player's level is stored as the count of the Level item. With the unlock
            // tutorial on, the check is strictly greater, and slots 1 to 3 can also open through a
            // tutorial flag. Example: at level 13, slot 1 is unlocked in normal play but stays
            // locked in the tutorial unless UnlockInAnivi is set. Slot 4 and above are always
            // unlocked.
            int roomId = Bag.Inst.GetItemCount(EItemType.Level);

            if (TutorialDataManager.IsOpenUnlockInPropTutorial)
            {
                switch (index)
                {
                    case 0:
                        return roomId > GameConst.UnlockHammerLevel;
                    case 1:
                        return roomId > GameConst.UnlockAniviLevel || Bag.Inst.IsTutorialOnceFlag(ETutorialOnceType.UnlockInAnivi);
                    case 2:
                        return roomId > GameConst.UnlockGloveLevel || Bag.Inst.IsTutorialOnceFlag(ETutorialOnceType.UnlockInGlove);
                    case 3:
                        return roomId > GameConst.UnlockDiceLevel || Bag.Inst.IsTutorialOnceFlag(ETutorialOnceType.UnlockInDice);
                    default:
                        return true;
                }
            }
            else
            {
                switch (index)
                {
                    case 0:
                        return roomId >= GameConst.UnlockHammerLevel;
                    case 1:
                        return roomId >= GameConst.UnlockAniviLevel;
                    case 2:
                        return roomId >= GameConst.UnlockGloveLevel;
                    case 3:
                        return roomId >= GameConst.UnlockDiceLevel;
                    default:
                        return true;
                }
            }


        }



        /// <summary>
        /// Used only for the locked-slot label in Init, and it covers slot 4, which ShowNormalState
        /// never locks.
        /// </summary>
        private int GetUnlockLevel(int index)
        {
            var unLevel = 0;

            switch (index)
            {
                case 0:
                    unLevel = GameConst.UnlockHammerLevel;
                    break;
                case 1:
                    unLevel = GameConst.UnlockAniviLevel;
                    break;
                case 2:
                    unLevel = GameConst.UnlockGloveLevel;
                    break;
                case 3:
                    unLevel = GameConst.UnlockDiceLevel;
                    break;
                case 4:
                    unLevel = GameConst.UnlockFiveStepLevel;
                    break;
                default:
                    unLevel = 0;
                    break;
            }
            return unLevel;
        }

        //道具单击事件
        public void OnItemClick(GameObject gameObject)
        {
            if (isLocked) return;

            // Clicks are ignored while FallManager reports blocked falls, falling items or a
            // running item animation.
            if (FallManager.Instance.AreFallsBlocked()|| FallManager.Instance.AreThereFallingItems()|| FallManager.Instance.IsItemAnimationRun())
            {
                return;
            }

            // Five-step is used here directly, not through PropManager. It needs moves left and
            // canUse, and canUse is cleared before UseItem, so a failed use still uses up the
            // permission. The acquisition tag is built from the level, e.g. level 12 gives
            // "等级_12".
            if (itemType == EItemType.FiveStep)
            {
                if (LevelManager.Instance.moveLeft <= 0) return;
                if (!canUse) return;
                canUse = false;
                string acquisition = "等级_" + Bag.Inst.GetItemCount(EItemType.Level);
                bool ret = RealBagUtil.UseItem(itemType, 1, acquisition);
                if (ret)
                {
                    RefreshCount();
                    // On success, 5 is sent with UI_Add_Steps as the event argument.
                    GameEventManager.Instance.Fire(GameEvent.UI_Add_Steps, 5);
                }
            }
            else
            {
                // Other props go to PropManager with the one-based index.
                PropManager.Instance.OnProClick(_index);
            }
        }

        //隐藏按钮
        public void HidenButton()
        {
            isShow = false;
            prop.raycastTarget = false;
            // Assigning transform.parent keeps the world position. anchoredPosition then sets the
            // local offset, and sibling index 0 draws the prop behind the slot's other children.
            prop.transform.parent = self.transform;
            prop.rectTransform.anchoredPosition = new Vector3(0, 70);
            prop.transform.SetSiblingIndex(0);
        }
        //显示按钮
        public void ShowButton()
        {
            // Does not move the prop back under another parent; it only re-enables raycasts and
            // changes the layer.
            isShow = true;
            prop.raycastTarget = true;
            LayerManager.Instance.ChangeLayer(prop.transform, GameLayer.UI);
        }
    }

}
