/*
 * Shows a panel describing one item type. On show it slides down from 250 units above its layout
 * position over 0.5 seconds. It looks up ConfItem by the enum's integer value and fills in the
 * icon, the name and a type-specific description. For items DBLimitItemMgr tracks by their
 * original id, it shows the remaining time, refreshed about once a second from OnFrameUpdate.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    /// <summary>
    /// Des:对局特效使用
    /// </summary>
    public class EffectInfoPanel : BaseUIPanel
    {
        private Image icon;
        private Text name;
        private Text des;

        private Vector3 startPos;
        private Vector3 stopPos;

        private GameObject limitGo;
        private Text limitTimeTxt;
        private Text limitDesTxt;

        private EItemType itemType;
        private int originalId;

        /// <summary>
        /// Starts at 1, so the first frame update passes the threshold and refreshes the time at
        /// once.
        /// </summary>
        private float timer = 1f;
        protected override void OnInit()
        {
            InitLayout();
        }
        protected void InitLayout()
        {
            icon = this.GetUIComponentByPath<Image>("icon");
            name = this.GetUIComponentByPath<Text>("explain/name");
            des = this.GetUIComponentByPath<Text>("explain/des");

            limitGo = this.GetGameObjectByPath("limit");
            limitTimeTxt = this.GetUIComponentByPath<Text>("limit/time");

            // Both positions are captured once at init from the root's current local position, so
            // the slide always returns to that spot.
            startPos = new Vector3(mRoot.transform.localPosition.x, mRoot.transform.localPosition.y + 250, 0);
            stopPos = mRoot.transform.localPosition;
        }

        protected override void OnShow(object param = null)
        {
            base.OnShow();
            mRoot.transform.localPosition = startPos;
            mRoot.transform.DOLocalMove(stopPos, 0.5f);

            if (param != null)
            {
                // The param is unboxed as an EItemType. With no param, the panel keeps the
                // contents from the last time it was shown.
                itemType = (EItemType)param;
                Refresh();
            }
        }

        private void Refresh()
        {
            originalId = (int)itemType;
            ConfItem item = ConfItem.Get(originalId);
            if (item == null)
            {
                Logger.LogError("没有从ConfItem表中找到该类型的物品 : " + itemType.ToString());
                return;
            }
            UITool.ChangeImage(icon, item.minIcon);
            name.text = item.itemName;
            // Item types not listed here leave the description text as it was before.
            switch (itemType)
            {
                case EItemType.Hammer:
                    des.text = string.Format(PackagedErrorCode.HAMMER_DES_toString(), item.itemName);
                    break;
                case EItemType.Anvil:
                    des.text = string.Format(PackagedErrorCode.ANVIL_DES_toString(), item.itemName);
                    break;
                case EItemType.BoxingGlove:
                    des.text = string.Format(PackagedErrorCode.SHOES_DES_toString(), item.itemName);
                    break;
                case EItemType.Dice:
                    des.text = string.Format(PackagedErrorCode.DICE_DES_toString(), item.itemName);
                    break;
            }
            ShowTime(); 
        }

        private void ShowTime() {
            if (DBLimitItemMgr.Instance.HasOriginalItem(originalId))
            {
                limitGo.SetActive(true);
                SetTimeStr();
            }
            else {
                limitGo.SetActive(false);
            }
        }

        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);
            // Updates continue while either the root or the limit object is active. They stop only
            // when both are inactive.
            if(!mRoot.activeSelf && !limitGo.activeSelf)
            {
                return;
            }
            // Delta accumulates, so with 0.4 second frames the text refreshes on the third frame,
            // at 1.2, and the timer then resets to 0.
            timer += delta;
            if (timer > 1f)
            {
                SetTimeStr();
                timer = 0f;
            }
        }

        private void SetTimeStr()
        {
            // An id of 0 is treated as no item loaded.
            if (originalId == 0)
            {
                return;
            }
            int leftTime = DBLimitItemMgr.Instance.GetExpireTime(originalId);
            // A return of -1 leaves the previous time text in place.
            if(leftTime == -1)
            {
                return;
            }
            string timestr = UITool.FormatTimeLeft(leftTime, ":");
            limitTimeTxt.text = timestr;
        }
    }
}
