/*
 * Drives one reward cell. OnInit looks up its child widgets by path. SetImgAndCount fills the
 * icon, the count, an optional time-limit badge and the name and description text from the
 * ConfItem row for an item type. The description panel stays hidden until ShowTip pops it open,
 * and ShowTip also tweens it closed after a delay. UpdateCountByFixedTime is a coin-only variant
 * that fills the same fields and then counts the number up over time. The itemType, itemName and
 * itemDes fields keep the last item shown, so callers can read them after a fill.
 */
using UnityEngine;
using UnityEngine.UI;
using Google.Protobuf;
using IxroLia.UIComponent;
using DG.Tweening;

namespace IxroLia
{
    public class OpenRewardItem : GameUIComponent
    {
        public Image bg;
        public Image img;
        public GameObject countBg;
        public Text txt;
        public GameObject desGo;
        public Text desName;
        public Text desTxt;
        public Image imgLimit;
        public Text imgLimitTime;
        public HorizontalLayoutGroup imgLimitParent;
        public GameObject diamodEffect;
        public EItemType itemType;
        public string itemName;
        public string itemDes;
       

        /// <summary>
        /// Three seconds, the same length as the delay that ShowTip waits before it shrinks the
        /// tip.
        /// </summary>
        public const float SHOW_TIME = 3.0f;


        /// <summary>
        /// Every widget is found once here by a path relative to this object, so renaming a child
        /// in the prefab breaks the matching lookup. All other methods assume these fields are
        /// already set.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            bg = gameObject.transform.Find("iconBg/icon").GetComponent<Image>();
            img = gameObject.transform.Find("iconBg/icon").GetComponent<Image>();
            countBg = GetGameObjectByPath("countBg");
            txt = gameObject.transform.Find("countBg/count").GetComponent<Text>();
            desGo = GetGameObjectByPath("desGo");
            desName = GetUIComponentByPath<Text>("desGo/name");
            desTxt = GetUIComponentByPath<Text>("desGo/des");
            imgLimit = GetUIComponentByPath<Image>("imgLimit");
            imgLimitTime = GetUIComponentByPath<Text>("imgLimit/time/time");
            imgLimitParent = GetUIComponentByPath<HorizontalLayoutGroup>("imgLimit/time");
            diamodEffect = GetGameObjectByPath("Effect");
        }

        public void SetCount(int count)
        {
            txt.text = StrTools.GetNumStr(count); //设置数字
        }

        /// <summary>
        /// Returns early, leaving every widget as it was, when the item type has no ConfItem row.
        /// With showEffect false, diamodEffect keeps whatever state it had. With showEffect true,
        /// only config id 10 turns it on.
        /// </summary>
        public void SetImgAndCount(EItemType item, int count,bool showEffect = true)
        {
            ConfItem confItem = ConfItem.Get((int)item);

            if (confItem == null)
            {
                Logger.LogError("没有从ConfItem表中找到该类型的物品 : " + ((int)item).ToString());
                return;
            }
            if (showEffect)
            {
                if (confItem.id == 10)
                {
                    diamodEffect.SetActive(true);
                }

                else
                {
                    diamodEffect.SetActive(false);
                }
            }

            UITool.ChangeImage(img, confItem.minIcon); //设置Sprite
            txt.text = StrTools.GetNumStr(count);

            // A nonzero timeLimit shows the badge with the limit converted to days, and a zero
            // limit hides it.
            bool isLimit = confItem.timeLimit != 0;
            UITool.SetGoActive(isLimit, imgLimit.gameObject);
            if (isLimit)
            {
                // Multiplying by 1.0 makes this a double division, so partial days are kept. For
                // example, if SECOND_PERDAY is 86400, a timeLimit of 129600 shows 1.5 rather than
                // 1.
                imgLimitTime.text = ((1.0 * confItem.timeLimit) / TimeUtil.SECOND_PERDAY).ToString();
                // Forcing both size fitters and the layout group to recalculate now lets the badge
                // resize to the new text straight away instead of on the next layout pass.
                imgLimitTime.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
                imgLimitTime.GetComponent<ContentSizeFitter>().SetLayoutVertical();
                imgLimitParent.SetLayoutVertical();
                imgLimitParent.SetLayoutHorizontal();
            }
            itemType = item;
            itemName = confItem.itemName;
            // Each listed type picks its description string and formats it with an empty argument.
            // Types not listed keep the itemDes left by any earlier fill.
            switch (item)
            {
                case EItemType.CD_InfiniteLife:
                    // Only this type gets a minutes suffix after the formatted count.
                    txt.text = txt.text + "分钟";
                    itemDes = string.Format(PackagedErrorCode.INFINITE_LIFE_DES_toString(),string.Empty);
                    break;
                case EItemType.Coins:
                    itemDes = string.Format(PackagedErrorCode.COIN_DES_toString(), string.Empty);
                    break;
                case EItemType.Hammer:
                    itemDes = string.Format(PackagedErrorCode.HAMMER_DES_2_toString(), string.Empty);
                    break;
                case EItemType.Anvil:
                    itemDes = string.Format(PackagedErrorCode.ANVIL_DES_2_toString(), string.Empty);
                    break;
                case EItemType.BoxingGlove:
                    itemDes = string.Format(PackagedErrorCode.SHOES_DES_2_toString(), string.Empty);
                    break;
                case EItemType.Bomb:
                    itemDes = string.Format(PackagedErrorCode.BOMB_DES_toString(), string.Empty);
                    break;
                case EItemType.Rocket:
                    itemDes = string.Format(PackagedErrorCode.ROCKET_DES_toString(), string.Empty);
                    break;
                case EItemType.DiscoBall:
                    itemDes = string.Format(PackagedErrorCode.DISCOBALL_DES_toString(), string.Empty);
                    break;
                case EItemType.Dice:
                    itemDes = string.Format(PackagedErrorCode.DICE_DES_2_toString(), string.Empty);
                    break;
                case EItemType.Life:
                    itemDes = string.Format(PackagedErrorCode.LIFE_DES_toString(), string.Empty);
                    break;
                default:
                    break;
            }
            desName.text = itemName;
            desTxt.text = itemDes;
        }

        /// <summary>
        /// Clicks are ignored while the tip is already open, so the show and hide tweens do not
        /// restart.
        /// </summary>
        private void OnClick(GameObject go)
        {
            if(desGo.activeSelf)
            {
                return;
            }
            else
            {
                ShowTip();
            }
         
            
        }
        /// <summary>
        /// Activates the tip and scales it to full size in 0.2 s. A second tween on the same
        /// transform waits 3 s, shrinks the tip to zero in 0.2 s and then deactivates it.
        /// </summary>
        public void ShowTip()
        {
            UITool.SetGoActive(true, desGo);
            desGo.transform.DOScale(Vector3.one, 0.2f);
            desGo.transform.DOScale(Vector3.zero, 0.2f).SetDelay(3f).OnComplete(() =>
            {
                UITool.SetGoActive(false, desGo);
            });
        }


        /// <summary>
        /// Does nothing for any type other than Coins.
        /// </summary>
        public void UpdateCountByFixedTime(EItemType item,float time,int count)
        {
            
            
            if (item == EItemType.Coins)
            {
                ConfItem confItem = ConfItem.Get((int)item);

                if (confItem == null)
                {
                    Logger.LogError("没有从ConfItem表中找到该类型的物品 : " + item.ToString());
                    // When the row is missing, the count text shows an error string instead of a
                    // number.
                    txt.text = "UnKnow Error";
                    return;
                }
                UITool.ChangeImage(img, confItem.minIcon);
                itemType = item;
                itemName = confItem.itemName;
                desName.text = itemName;
                itemDes= string.Format(PackagedErrorCode.COIN_DES_toString(), string.Empty);
                desTxt.text = itemDes;
                SoundManager.Instance.Play(SoundType.Main_CollectCoin_Appear, PlayMode.OnceIfDifferent, null, 1f);
                // Tweens an int from 0 up to count over time seconds and writes each step into the
                // count text. For example, count 500 with time 1 shows the value rising to 500
                // over one second.
                DOTween.To(()=> { return 0; }, (value) => { txt.text = value.ToString();}, count, time);

            }
        }
    }
}
