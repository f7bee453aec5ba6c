/*
 * Plays the reward collection effect on the main screen: pooled coin, diamond or life icons are
 * spawned around a point, scaled up one after another, and flown to the matching top-bar icon.
 * Each arriving coin or diamond credits its share of the amount to TopBasicPanel, and any arrival
 * also plays a hit animation and a sound. A floating "+amount" label rises and fades alongside.
 * Init must run first, because it stores the target transforms and loads the prefabs. A shared
 * counter hides the item parent once every item in flight has landed.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
public class MainPanelCollectMgr : MonoBehaviour
{
    Transform coinCollectPosition;
    Transform lifeCollectPosition;
    Transform diamondCollectPosition;
    GameObject coinPrefab;
    GameObject coinTextPrefab;
    GameObject diamondPrefab;
    GameObject diamondTextPrefab;
    GameObject lifePrefab;
    public Dictionary<string, GameObject> positionDictionary = new Dictionary<string, GameObject>();
    TopBasicPanel topBasicPanel;
    Transform CollectParent;
    Transform CollectDiamondParent;
    /// <summary>
    /// Number of collect items still in flight across all calls. It grows by count on each call and
    /// drops by one as each item's sequence ends.
    /// </summary>
    int collectItemSum = 0;
    /// <summary>
    /// Stores the targets and parents, then loads the prefabs from the asset bundle manager. The
    /// Start methods below read all of these.
    /// </summary>
    public void Init(Transform coinPos,Transform lifePos,Transform diamodPos, Transform parent, Transform diamonParent, TopBasicPanel topPanel)
    {
        coinCollectPosition = coinPos;
        lifeCollectPosition = lifePos;
        diamondCollectPosition = diamodPos;
        CollectParent = parent;
        CollectDiamondParent = diamonParent;
        topBasicPanel = topPanel;
        coinPrefab = AssetBundleManager.GetInstance().LoadAsset("CollectCoinPrefab.prefab") as GameObject;
        coinTextPrefab = AssetBundleManager.GetInstance().LoadAsset("CollectCoinTextPrefab.prefab") as GameObject;
        diamondPrefab = AssetBundleManager.GetInstance().LoadAsset("CollectDiamondPrefab.prefab") as GameObject;
        diamondTextPrefab = AssetBundleManager.GetInstance().LoadAsset("CollectCoinTextPrefab.prefab") as GameObject;
        lifePrefab = AssetBundleManager.GetInstance().LoadAsset("CollectLifePrefab.prefab") as GameObject;
    }

    /// <summary>
    /// count is the number of icons to fly. fromPos is their spawn centre, and startPositionText is
    /// where the "+amount" label appears.
    /// </summary>
    public void StartCoinCollectAnimation(int amount, int count= 10,Vector3 startPositionText= default(Vector3),Vector3 fromPos = default(Vector3))
    {
        StartCollectItemAnimation(amount, count, CollectParent, fromPos, coinCollectPosition.position, coinPrefab,0);
        StartCollectTextAnimation(amount, startPositionText);
        // The appear sound plays only for amounts above 1.
        if(amount>1)
            SoundManager.Instance.Play(SoundType.Main_CollectCoin_Appear,PlayMode.ExclusiveNext);
    }

    public void StartLifeCollectAnimation(int amount, int count = 10, Vector3 startPositionText = default(Vector3), Vector3 fromPos = default(Vector3))
    {
        // Life icons fly to the heart icon and use the coin parent. Their arrival plays a hit
        // animation and a sound but adds no amount.
        StartCollectItemAnimation(amount, count, CollectParent, fromPos, lifeCollectPosition.position, lifePrefab,1);
        StartCollectTextAnimation(amount, startPositionText);
    }

    public void StartDiamondCollectAnimation(int amount, int count = 10, Vector3 startPosition = default(Vector3), Vector3 fromPos = default(Vector3))
    {
        // Diamonds use their own parent, so diamond icons are placed under CollectDiamondParent.
        StartCollectItemAnimation(amount, count, CollectDiamondParent, fromPos, diamondCollectPosition.position, diamondPrefab,2);
        StartCollectdiamonTextAnimation(amount, startPosition);
        if (amount > 1)
            SoundManager.Instance.Play(SoundType.Main_CollectDiamond_Appear, PlayMode.ExclusiveNext);
    }
    private void StartCollectTextAnimation(int amount, Vector3 startPosition)
    {
        // The label starts transparent at scale zero. For 0.5 seconds it fades in and grows to
        // full size while it rises to y 200 over 2 seconds, and at 1 second it fades out over 0.5
        // seconds. When the sequence ends, the text is disabled and the parent of the Text
        // component is returned to the pool.
        GameObject amountTextPrefab = coinTextPrefab.Spawn();
        if (amountTextPrefab != null)
        {
            amountTextPrefab.transform.SetParent(CollectParent.transform);
            (amountTextPrefab.transform as RectTransform).anchoredPosition = startPosition;
            amountTextPrefab.transform.localScale = Vector3.one;
            var amountText = amountTextPrefab.GetComponentInChildren<Text>();
            //initial settings
            Sequence mySequence = DOTween.Sequence();
            mySequence.SetEase(Ease.Linear);
            amountText.enabled = true;
            amountText.color = new Color32(255, 255, 255, 0);
            amountText.transform.localScale = Vector3.zero;
            amountText.text = "+" + amount;
            var tween = amountText.rectTransform.DOAnchorPosY(200, 2).SetEase(Ease.InQuad);
            tween.easeOvershootOrAmplitude = 2;

            //main animations
            mySequence.Insert(0f, amountText.DOFade(1f, 0.5f));
            mySequence.Insert(0f, amountText.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutSine));
            mySequence.Insert(0f, tween);

            //fade out animation
            mySequence.Insert(1f, amountText.DOFade(0f, 0.5f));

            mySequence.OnComplete(() =>
            {
                // The null check skips recycling when the Text was destroyed before the sequence
                // ended.
                if (amountText == null) return;

                amountText.enabled = false;

                amountText.transform.parent.gameObject.Recycle();
            });
        }
    }

    private void StartCollectdiamonTextAnimation(int amount, Vector3 startPosition)
    {
        // Same timing and recycling as StartCollectTextAnimation, but the label is placed under
        // CollectDiamondParent.
        GameObject amountTextPrefab = coinTextPrefab.Spawn();
        if (amountTextPrefab != null)
        {
            amountTextPrefab.transform.SetParent(CollectDiamondParent.transform);
            (amountTextPrefab.transform as RectTransform).anchoredPosition = startPosition;
            amountTextPrefab.transform.localScale = Vector3.one;
            var amountText = amountTextPrefab.GetComponentInChildren<Text>();
            //initial settings
            Sequence mySequence = DOTween.Sequence();
            mySequence.SetEase(Ease.Linear);
            amountText.enabled = true;
            amountText.color = new Color32(255, 255, 255, 0);
            amountText.transform.localScale = Vector3.zero;
            amountText.text = "+" + amount;
            var tween = amountText.rectTransform.DOAnchorPosY(200, 2).SetEase(Ease.InQuad);
            tween.easeOvershootOrAmplitude = 2;

            //main animations
            mySequence.Insert(0f, amountText.DOFade(1f, 0.5f));
            mySequence.Insert(0f, amountText.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutSine));
            mySequence.Insert(0f, tween);

            //fade out animation
            mySequence.Insert(1f, amountText.DOFade(0f, 0.5f));

            mySequence.OnComplete(() =>
            {
                if (amountText == null) return;

                amountText.enabled = false;

                amountText.transform.parent.gameObject.Recycle();
            });
        }
    }

    private void StartCollectItemAnimation(int amount, int count, Transform parent, Vector3 fromPos, Vector3 toPosition, GameObject CollectItemPrefab,int HitTarget)
    {
        // count must be positive, because amount is divided by it. The items share the amount
        // evenly and the remainder goes to the first arrivals. For example, amount 25 with count
        // 10 gives increment 2 and left 5: the first five items to land add 3 each and the other
        // five add 2, which totals 25.
        collectItemSum += count;
        var increment = amount / count;
        var left = amount % count;
        // DelayedCoins in the bag cache is reset to zero before the icons start crediting the top
        // bar.
        DBCache.Inst.bag.DelayedCoins = 0;
        for (int i = 0; i < count; i++)
        {
            GameObject collectItem = CollectItemPrefab.Spawn();
            if (collectItem != null)
            {
                parent.gameObject.SetActive(true);
                collectItem.transform.SetParent(parent, true);
                // Each icon spawns at a random offset of up to 70 units horizontally and 30 units
                // vertically from fromPos.
                float offsetX = Random.Range(-70f, 70f);
                float offsetY = Random.Range(-30f, 30f);
                (collectItem.transform as RectTransform).anchoredPosition3D = new Vector3(fromPos.x+offsetX, fromPos.y+offsetY, 0f);
                collectItem.transform.localScale = Vector3.one;
                collectItem.transform.localScale = Vector3.one * 0.1f;
                Sequence sequence = DOTween.Sequence();
                // Item i waits i times 0.05 seconds, grows over 0.2 seconds, pauses 0.1 seconds
                // and then flies for 0.8 seconds, so with 10 items the last one lands after about
                // 1.55 seconds.
                sequence.AppendInterval(i * 0.05f);
                sequence.Append(collectItem.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutSine));
                sequence.AppendInterval(0.1f);
                var tweenA = collectItem.transform.DOMove(toPosition, 0.8f).SetEase(Ease.InBack).OnComplete(() =>
                {
                    // left is shared by every item's callback, so the extra unit goes to whichever
                    // items land first, not to the first ones spawned.
                    var perTime = increment;
                    if (left > 0)
                    {
                        left--;
                        perTime++;
                    }
                    if (collectItem != null)
                    {
                        collectItem.Recycle();
                    }
                    // HitTarget 0 credits coins and HitTarget 2 credits diamonds. HitTarget 1 only
                    // plays the hit animation and the sound.
                    if (HitTarget == 0)
                    {
                        topBasicPanel.MakeCoinAdd(perTime);
                        topBasicPanel.PlayHitAnimation(1);//角色头像旋转
                        SoundManager.Instance.Play(SoundType.Main_CollectCoin_Fly, default(PlayMode));
                    }
                    else if(HitTarget == 1)
                    {
                        topBasicPanel.PlayHitAnimation(2);//角色头像旋转
                        SoundManager.Instance.Play(SoundType.Main_CollectLife_Fly, default(PlayMode));
                    }
                    else if(HitTarget ==2)
                    {
                        topBasicPanel.MakeDiamondAdd(perTime);
                        topBasicPanel.PlayHitAnimation(0);//角色头像旋转
                        SoundManager.Instance.Play(SoundType.Main_CollectDiamond_Fly, default(PlayMode));
                    }
                });
                tweenA.easeOvershootOrAmplitude = 1.2f;
                sequence.Append(tweenA);
                sequence.OnComplete(() =>
                {
                    collectItemSum--;
                    // When the last item in flight lands, the parent is hidden again and the
                    // diamond display events are fired with true.
                    if(collectItemSum<=0)
                    {
                        parent.gameObject.SetActive(false);
                        Singleton.Instance.TriggerHandler(UIEventDefine.IsUpdateShowDiamond,true);
                        Singleton.Instance.TriggerHandler(UIEventDefine.UpdateDiamond,true);
                    }

                });
            }
        }
        // For lives, the top panel is refreshed once after 1.7 seconds plus 0.1 seconds per item,
        // which is 2.7 seconds for 10 items and comes after the last icon has landed.
        if(HitTarget==1)
        {
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(1.7f + 0.1f * count);
            sequence.OnComplete(() =>
            {
                topBasicPanel.RefreshCoin(); ;

            });
        }
    }
}
}
