/*
 * Base for an activity entry button. OnInit finds the child parts and hides the button;
 * ActivityManager then drives ShowBtn, ShowEff and ChangeDes from the activity data. A click must
 * pass the reachability check and the optional data and time sync hooks before it marks the
 * countdown as shown and opens showPanelId with param. Subclasses override the virtual hooks.
 */
using IxroLia;
using UnityEngine.UI;
using UnityEngine;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class ActivityBtn : GameUIComponent
    {
        /// <summary>
        /// showPanelId and param are only read here; unless a subclass sets them they stay at 0 and
        /// null.
        /// </summary>
        protected short showPanelId;
        protected object param;
        protected Image btn;
        protected Text des;
        protected Animator anim;
        protected GameObject recEff;
        protected Image name;
        public int ActId;
        protected override void OnInit()
        {
            base.OnInit();
            recEff = GetGameObjectByPath("ReciveEffect");
            des = GetUIComponentByPath<Text>("Text");
            name = GetUIComponentByPath<Image>("name");
            btn = GetComponent<Image>();
            // btn is the Image on this same object, so the whole button stays hidden until
            // ShowBtn(true).
            btn.gameObject.SetActive(false);
            anim = GetUIComponentByPath<Animator>("AnimRoot");
            EventTriggerListener.BindClicked(btn.gameObject, OnBtnClicked);
        }
        protected virtual void OnBtnClicked(GameObject go)
        {
            if (!IxroLia.NetworkState.IsNetReachable())
            {
                ShowNetTip();
                return;
            }
            // Only subclasses whose CheckDataSyned returns true get this check; unsuitable data
            // shows the tip and calls ReLoadData instead of opening the panel.
            if (CheckDataSyned() && !IsDataSuit())
            {
                ShowNetTip();
                ReLoadData();
                return;
            }
            // Time sync is checked only when CheckTimeSyned is overridden to return true; a failed
            // sync fires GameEvent.TimeOut.
            if (CheckTimeSyned() && !TimeUtil.synSuccess)
            {
                ShowNetTip();
                GameEventManager.Instance.Fire(GameEvent.TimeOut, 0);
                return;
            }

            BeforeBtnClicked();
            // ActId must be registered in ActivityManager, or this dictionary lookup throws.
            IxroLia.ActivityManager.Instance.Click2ShowCd(ActId);

            LogicHandler.mUIManager.ShowUI(showPanelId, param, UICollection.EUIParentType.MainUI);
            if(ActId == 5)
            {
                IxroLia.SDKLogUtil.getInstance().LogUserOperate("button", 5, 1.ToString());
            }else if (ActId == 1)
            {
                IxroLia.SDKLogUtil.getInstance().LogUserOperate("button", 3, 1.ToString());
            }
        }

        protected virtual bool CheckTimeSyned()
        {
            return false;
        }

        protected virtual bool CheckDataSyned()
        {
            return false;
        }

        protected virtual bool IsDataSuit()
        {
            return true;
        }

        protected virtual void BeforeBtnClicked() { }

        public virtual void ShowBtn(bool value)
        {
            // Returns early when nothing changes, so OnShowBtn runs only on a hidden-to-shown
            // switch.
            if (value == gameObject.activeSelf)
                return;
            gameObject.SetActive(value);
            if (value)
                OnShowBtn();
        }

        protected virtual void OnShowBtn()
        {

        }

        public virtual void ShowEff(bool value)
        {
            if (recEff == null)
                return;
            // OnShowEff or OnHideEff runs only on a real change of the effect's active state;
            // without a ReciveEffect child nothing happens.
            if (value == recEff.activeSelf)
                return;
            if (value)
                OnShowEff();
            else
                OnHideEff();
        }

        protected virtual void OnShowEff()
        {
            recEff.gameObject.SetActive(true);
        }

        protected virtual void OnHideEff()
        {
            recEff.gameObject.SetActive(false);
        }

        /// <summary>
        /// true shows the name image; false shows the text element with str, such as a countdown.
        /// </summary>
        public virtual void ChangeDes(bool isName, string str = "")
        {
            if (isName)
            {
                des.gameObject.SetActive(false);
                name.gameObject.SetActive(true);
            }
            else
            {
                name.gameObject.SetActive(false);
                des.gameObject.SetActive(true);
                des.text = str;
            }
        }

        protected virtual void ShowNetTip()
        {
            SimpleTipPanel.Show(IxroLia.PackagedErrorCode.SIGN_BAD_SERVER_toString());
        }
        protected virtual void ReLoadData() { }
        /// <summary>
        /// Hiding the component calls HideBtn, which does nothing in this base class.
        /// </summary>
        public override void OnHide()
        {
            HideBtn();
        }
        protected virtual void HideBtn()
        {
            
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
