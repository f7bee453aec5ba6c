/*
 * Drives the top bar of the main screen: the lives counter with its countdown, the coin and
 * diamond totals, the piggy bank amount and the setting button. OnInit resolves child objects by
 * path, binds click handlers and subscribes to client events, and RemoveEvent must later remove
 * those same handlers. Coin and diamond groups can be lifted under another parent for collect
 * animations and returned afterwards to oldTopCollect. The shown totals can be raised step by step
 * with MakeCoinAdd and MakeDiamondAdd, separately from the bag values. OnUpdate refreshes the
 * lives display once a second.
 */
using UnityEngine;
using DG.Tweening;
using IxroLia.UIComponent;
using PFeatures;

namespace IxroLia
{
    public class TopBasicPanel : GameUIComponent
    {
        public GameObject topHeartGroupGo;
        GameObject topHeartGo;
        private UnityEngine.UI.Image topHeartBtn;
        GameObject infiniteIcon;
        UnityEngine.UI.Text lifeCount;
        UnityEngine.UI.Text lifeCD;
        /// <summary>
        /// This is the parent that ResetTopCoinPart, ResetTopDiamondPart and RefUpdateDiamond
        /// return the groups to. SetDiamondTransform can change it, and that affects the coin group
        /// too.
        /// </summary>
        Transform oldTopCollect;
        public GameObject topCoinGroupGo;
        UnityEngine.UI.Image topCoinBtn;
        UnityEngine.UI.Text coinCount;
        UnityEngine.UI.Image coinUnit;
        /// <summary>
        /// The shown coin total. It can run ahead of the bag value while MakeCoinAdd steps it up.
        /// </summary>
        int curCoins;

        public GameObject topDiamondGroupGo;
        public UnityEngine.UI.Image topDiamondBtn;
        UnityEngine.UI.Image iconDiamondBtn;
        UnityEngine.UI.Text diamondCount;
        UnityEngine.UI.Image diamondUnit;
        int curDiamond;

        GameObject piggyBackBtn;
        UnityEngine.UI.Text piggyBackRemain;
        GameObject piggyBackRed;
        public Transform CoinTransform;
        public Transform HartTransform;
        /// <summary>
        /// Sibling index of the coin group, taken in OnInit, so that the group returns to its place
        /// in the layout.
        /// </summary>
        int oldCoinIndex;
        CanvasGroup canvasGroup;
        public GameObject CoinCollectParticle;
        /// <summary>
        /// While false, RefreshDiamond ignores UpdateDiamond events unless force is set. This keeps
        /// a running MakeDiamondAdd count from being overwritten.
        /// </summary>
        private bool IsUpdateDiamond = true;

        protected override void OnInit()
        {
            base.OnInit();
            oldTopCollect = gameObject.transform;
            topHeartGroupGo = GetGameObjectByPath("heart");
            topHeartGo = GetGameObjectByPath("heart/heart");
            topHeartBtn = GetUIComponentByPath<UnityEngine.UI.Image>("heart/heart");
            infiniteIcon = GetGameObjectByPath("heart/Icon/InfiniteIcon");
            lifeCount = GetUIComponentByPath<UnityEngine.UI.Text>("heart/Icon/count");
            lifeCD = GetUIComponentByPath<UnityEngine.UI.Text>("heart/time");
            HartTransform = GetUIComponentByPath<Transform>("heart/Icon");
            topCoinGroupGo = GetGameObjectByPath("coin");
            // The CanvasGroup on the coin group is what RaiseTopCoinPart and ResetTopCoinPart
            // fade.
            canvasGroup = topCoinGroupGo.GetComponent<CanvasGroup>();
            oldCoinIndex = topCoinGroupGo.transform.GetSiblingIndex();
            topCoinBtn = GetUIComponentByPath<UnityEngine.UI.Image>("coin/coin");
            coinCount = GetUIComponentByPath<UnityEngine.UI.Text>("coin/num/count");
            coinUnit = GetUIComponentByPath<UnityEngine.UI.Image>("coin/num/w");
            topDiamondGroupGo = GetGameObjectByPath("diamond");
            topDiamondBtn = GetUIComponentByPath<UnityEngine.UI.Image>("diamond/diamond");
            iconDiamondBtn = GetUIComponentByPath<UnityEngine.UI.Image>("diamond/Icon");
            diamondCount = GetUIComponentByPath<UnityEngine.UI.Text>("diamond/num/count");
            diamondUnit = GetUIComponentByPath<UnityEngine.UI.Image>("diamond/num/w");
            piggyBackBtn = GetGameObjectByPath("PiggyBank/Img");
            piggyBackRemain = GetUIComponentByPath<UnityEngine.UI.Text>("PiggyBank/Img/Text");
            piggyBackRed = GetGameObjectByPath("PiggyBank/RedPoint");
            EventTriggerListener.BindClicked(topHeartBtn.gameObject, OnTopHeartBtnClicked);
            EventTriggerListener.BindClicked(topDiamondBtn.gameObject, OnTopDiamondBtnClicked);
            EventTriggerListener.BindClicked(iconDiamondBtn.gameObject, OnIconDiamondBtnClicked);
            EventTriggerListener.BindClicked(topCoinBtn.gameObject, OnTopCoinBtnClicked);
            EventTriggerListener.BindClicked(piggyBackBtn, OnPiggpyBankClicked);
            EventTriggerListener.BindClicked(GetGameObjectByPath("setting"), OnSettingBtnClicked);

            CoinCollectParticle = AssetBundleManager.GetInstance().LoadAsset("CollectCoin_FX.prefab", null, false) as GameObject;
            // Pools five copies of the coin collect effect under the coin button.
            CoinCollectParticle.CreatePoolWithParent(5, topCoinBtn.transform);

            // Every handler added here is removed in RemoveEvent with the same delegate. Both
            // lists must change together, or a handler stays registered on the shared singleton.
            Singleton.Instance.AddClientHandler(UIEventDefine.UpdateCoin, RefreshCoin);
            Singleton.Instance.AddClientHandler<bool>(UIEventDefine.UpdateDiamond, RefreshDiamond);
            Singleton.Instance.AddClientHandler<Vector3>(UIEventDefine.YellowStarEffect, AddYellowStarEffect);
            Singleton.Instance.AddClientHandler<bool>(UIEventDefine.IsUpdateShowDiamond, RefUpdateDiamond);
            Singleton.Instance.AddClientHandler<Transform>(UIEventDefine.RaiseTopDiamondPart, RaiseTopDiamondPart);
            Singleton.Instance.AddClientHandler(UIEventDefine.CunQianUpdate, RefreshPiggpyBank);

            // The display is filled once at start; events keep it current after that.
            RefreshCoin();
            RefreshLife();
            RefreshDiamond(false);
            RefreshPiggpyBank();
        }

        private void AddYellowStarEffect(Vector3 uiWorldPos)
        {
            GameObject tPrefab = AssetBundleManager.GetInstance().LoadAsset("YellowStar.prefab", null, false) as GameObject;
            GameObject ef = GameObject.Instantiate(tPrefab);
            // The star is placed under the panel's parent, beside the panel rather than inside it.
            // The large sibling index draws it after its siblings.
            ef.transform.SetParent(gameObject.transform.parent);
            ef.transform.localScale = Vector3.one;
            ef.transform.SetSiblingIndex(9999);
            Sequence seq = DOTween.Sequence();
            // The given vector is used as the target local position, with z forced to -400. The
            // star moves there in 0.6s, shrinks to 0.01 in 0.1s, and is destroyed when the
            // sequence ends.
            Vector3 localPos = uiWorldPos;
            localPos.z = -400f;
            seq.Append(ef.transform.DOLocalMove(localPos, 0.6f));
            seq.Append(ef.transform.DOScale(0.01f, 0.1f));
            seq.OnComplete(() =>
            {
                GameObject.Destroy(ef);
            });
        }

        public void RefreshCoin()
        {
            // Coins that are held back in DelayedCoins are left out of the shown total.
            // MakeCoinAdd can then add them step by step.
            curCoins = DBCache.Inst.bag.GetItemCount(EItemType.Coins) - Bag.Inst.DelayedCoins;
            SetCount(coinCount, coinUnit, curCoins);
        }

        public void RefreshLife()
        {
            int lifeCountTemp = LifeHelper.Instance.GetLivesCount();
            lifeCount.text = lifeCountTemp.ToString();
        }
        /// <summary>
        /// One entry per collect type (0 diamond, 1 coin, 2 heart), holding the frame of the last
        /// hit animation.
        /// </summary>
        int[] _lastFrame = new int[3];
        public void RefreshDiamond(bool force = false)
        {
            // force lets a caller refresh while IsUpdateDiamond is false. OnInit passes false and
            // relies on the flag starting as true.
            if (IsUpdateDiamond || force)
            {
                curDiamond = Bag.Inst.GetItemCount(EItemType.FakeDiamond);
                SetCount(diamondCount, diamondUnit, curDiamond);
            }


        }

        void OnTopDiamondBtnClicked(GameObject go)
        {
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            // Below the required level, a tip with that level formatted in is shown and the
            // request stops.
            if (level < PackagedParam.AD_DIAMOND_REWARD_LEVEL())
            {
                SimpleTipPanel.Show(string.Format(PackagedErrorCode.AD_DIAMOND_LEVEL_ERROR_toString(),PackagedParam.AD_DIAMOND_REWARD_LEVEL()));
                return;
            }
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
                return;
            }
            ADAddCoinsMediator.TryRequestUI();
        }
        void OnIconDiamondBtnClicked(GameObject go)
        {
        }
        void OnTopHeartBtnClicked(GameObject go)
        {
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
                return;
            }
            // The one-time tutorial takes the place of opening the UI the first time; after that
            // the click opens UI 534.
            if (TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.Send_InfiniteLifeTutorial))
            {
                TutorialDataManager.GetTutorialForOnce(ETutorialOnceType.Send_InfiniteLifeTutorial, ESendFromType.MainUIPlus);
                TutorialDataManager.currentTutorial.Next();
            }
            else
                LogicHandler.mUIManager.ShowUI(534, null, UICollection.EUIParentType.MainUI);
        }
        void OnTopCoinBtnClicked(GameObject go)
        {
            SimpleTipPanel.Show(PackagedErrorCode.NO_CHARGE_WAY_toString());
        }

        void OnPiggpyBankClicked(GameObject go)
        {
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
                return;
            }
            LogicHandler.mUIManager.ShowUI(706, null, UICollection.EUIParentType.UICanvas);
        }

        void OnShowRentInfoClicked(GameObject go)
        {
            if (Bag.Inst.GetItemCount(EItemType.Level) < PackagedParam.RENT_OPEN_LEVEL())
            {
                return;
            }
        }

        void OnSettingBtnClicked(GameObject go)
        {
            LogicHandler.mUIManager.ShowUI(3, null,UICollection.EUIParentType.MainUI);
        }
        float timeInterval = 0;
        public override void OnUpdate(float delta)
        {
            base.OnUpdate(delta);
            // Throttles the lives refresh to about once a second: timeInterval is moved to
            // Time.time + 1 after each pass.
            if (Time.time > timeInterval)
            {
                // While infinite lives are running, the icon replaces the count and the label
                // shows the infinite time left.
                if (LifeHelper.Instance.GetInfiniteLeftSeconds() > 0)
                {
                    UITool.SetGoActive(true,infiniteIcon);
                    UITool.SetGoActive(false, lifeCount.gameObject);
                    lifeCD.text = UITool.FormatTimeLeftFourTip(LifeHelper.Instance.GetInfiniteLeftSeconds());
                }
                else
                {
                    UITool.SetGoActive(false, infiniteIcon);
                    UITool.SetGoActive(true, lifeCount.gameObject);

                    int life = LifeHelper.Instance.GetLivesCount();
                    // At or above the initial value, the count is capped at that value and the
                    // label shows the full text instead of a timer.
                    if (life >= PackagedParam.LifeInitValue())
                    {
                        lifeCount.text = PackagedParam.LifeInitValue().ToString();
                        lifeCD.text = "已满";
                    }
                    else
                    {
                        lifeCount.text = life.ToString();
                        int leftSeconds = LifeHelper.Instance.GetLeftTime();
                        lifeCD.text = UITool.FormatTimeLeftFourTip(leftSeconds);
                    }
                }
                timeInterval = Time.time + 1f;
            }

        }

        public void MakeCoinAdd(int count)
        {
            curCoins += count;
            SetCount(coinCount, coinUnit, curCoins);
        }

        public void MakeDiamondAdd(int count)
        {
            if (IsUpdateDiamond)
            {
                // Once a stepped diamond count starts, bag-driven refreshes are paused until
                // RefUpdateDiamond(true).
                IsUpdateDiamond = false;
            }
            curDiamond += count;
            SetCount(diamondCount, diamondUnit, curDiamond);
        }

        public void RefUpdateDiamond(bool isUpdate)
        {
            IsUpdateDiamond = isUpdate;
            if (IsUpdateDiamond)
            {
                // Turning updates back on also returns the diamond group to its home parent.
                // Assigning Transform.parent keeps the world position.
                topDiamondGroupGo.transform.parent = oldTopCollect;
            }
        }

        public void RaiseTopDiamondPart(Transform t)
        {
            // The local position is saved before reparenting, so that ResetTopDiamondPart can put
            // the group back exactly.
            diamondPos = topDiamondGroupGo.transform.localPosition;
            topDiamondGroupGo.transform.parent = t;
        }

        public void ResetTopDiamondPart()
        {
            topDiamondGroupGo.transform.parent = oldTopCollect;
            // The parent is restored first and the saved local position after it, because
            // reparenting with Transform.parent keeps the world position and not the local one.
            topDiamondGroupGo.transform.localPosition = diamondPos;
            topDiamondGroupGo.transform.localScale = Vector3.one;
        }
        Vector3 diamondPos = Vector3.zero;

        public void SetDiamondTransform(Transform tr)
        {
            oldTopCollect = tr;
        }

        public void ReSetDiamondTransform()
        {
            oldTopCollect = gameObject.transform;
        }


        void RefreshPiggpyBank()
        {
            // The item count is read as hundredths; for example, 1550 becomes 15.5. The cap uses
            // integer division, so 2050 / 100 gives 20, and the red point shows once money is at
            // least 20.
            double money = Bag.Inst.GetItemCount(EItemType.cunQianGuan) * 0.01;
            int maxValue = PackagedParam.HONG_BAO_CUN_QIAN_GUAN_MAX() / 100;
            piggyBackRed.SetActive(money >= maxValue);
            piggyBackRemain.text = money + "元";
            SDKLogUtil.getInstance().LogMoneyRemain("0", money.ToString() + "元", "");
        }

        public void RemoveEvent()
        {
            Singleton.Instance.RemoveClientHandler(UIEventDefine.UpdateCoin, RefreshCoin);
            Singleton.Instance.RemoveClientHandler<bool>(UIEventDefine.UpdateDiamond, RefreshDiamond);
            Singleton.Instance.RemoveClientHandler<Vector3>(UIEventDefine.YellowStarEffect, AddYellowStarEffect);
            Singleton.Instance.RemoveClientHandler<bool>(UIEventDefine.IsUpdateShowDiamond, RefUpdateDiamond);
            Singleton.Instance.RemoveClientHandler<Transform>(UIEventDefine.RaiseTopDiamondPart, RaiseTopDiamondPart);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.CunQianUpdate, RefreshPiggpyBank);
        }

        private void SetCount(UnityEngine.UI.Text txt, UnityEngine.UI.Image unit, int count)
        {
            UITool.FormatMoneyUIUnit(txt, unit, count);
        }

        public void RaiseTopCoinPart(Transform parent)
        {
            // The coin button is disabled while the group sits under another parent, and it fades
            // in from alpha 0 over 0.1s.
            topCoinBtn.GetComponent<UnityEngine.UI.Button>().enabled = false;
            topCoinGroupGo.transform.parent = parent;
            canvasGroup.alpha = 0;
            ShortcutExtensions46.DOFade(canvasGroup, 1, 0.1f);
        }
        public void ResetTopCoinPart(bool immediately = false)
        {
            // Both branches restore parent, sibling index, button and alpha. The delayed branch
            // does this only after a 0.1s fade-out.
            if (immediately)
            {
                topCoinGroupGo.transform.parent = oldTopCollect;
                topCoinGroupGo.transform.SetSiblingIndex(oldCoinIndex);
                topCoinBtn.GetComponent<UnityEngine.UI.Button>().enabled = true;
                canvasGroup.alpha = 1;
            }
            else
            {
                ShortcutExtensions46.DOFade(canvasGroup, 0f, 0.1f).OnComplete(() =>
                {
                    topCoinGroupGo.transform.parent = oldTopCollect;
                    topCoinGroupGo.transform.SetSiblingIndex(oldCoinIndex);
                    topCoinBtn.GetComponent<UnityEngine.UI.Button>().enabled = true;
                    canvasGroup.alpha = 1;
                });
            }

        }

        public void PlayHitAnimation(int collectType)
        {
            // collectType must be 0, 1 or 2, since _lastFrame and hitSeq have three entries; any
            // other value throws IndexOutOfRangeException.
            Transform tBase = topCoinGroupGo.transform;
            if (collectType == 1)
            {
                tBase = topCoinGroupGo.transform;
            }
            else if (collectType == 2)
            {
                tBase = topHeartGo.transform;
            }
            else if (collectType == 0)
            {
                tBase = topDiamondBtn.transform;
            }

            int nowFrameCount = Time.frameCount;
            // Repeat hits within two frames are dropped; for example, a last hit at frame 100
            // blocks frame 101, and frame 102 plays again.
            if (nowFrameCount - _lastFrame[collectType] < 2)
            {
                return;
            }
            _lastFrame[collectType] = nowFrameCount;

            // The scale is reset and the old sequence killed, so overlapping hits restart from
            // full size. They do not stack shrinks.
            tBase.localScale = Vector3.one;
            hitSeq[collectType].Kill(false);
            hitSeq[collectType] = DOTween.Sequence();
            // Non-recyclable, so the stored reference stays this sequence for the next Kill.
            hitSeq[collectType].SetRecyclable(false);
            // The target shrinks to 0.85 over 0.1s, then grows back to 1 over the next 0.1s.
            hitSeq[collectType].Insert(0f, tBase.DOScale(Vector3.one * 0.85f, 0.1f));
            hitSeq[collectType].Insert(0.1f, tBase.DOScale(Vector3.one, 0.1f));
        }
        Sequence[] hitSeq = new Sequence[3];
    }
}
