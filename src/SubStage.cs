/*
 * Base for a game stage that owns its own UICollection. The constructor creates that collection,
 * links it back to the stage and then calls InitProcessList. OnEnterStage registers the shared
 * panels and the pay, ad and cash event handlers. DoFrameUpdate drives the UI each frame, and
 * OnLeaveStage clears the UI and runs Singleton.Instance.CleanUp.
 */
using UnityEngine;
namespace IxroLia
{
    public class SubStage
    {
        public short stageId;
        protected UICollection uiManager;
        public SubStage(short _stageId)
        {
            stageId = _stageId;
            uiManager = new UICollection();
            uiManager.Stage = this;

            // Called from the base constructor, so an override runs before the body of any derived
            // constructor and cannot rely on fields set there.
            InitProcessList();
        }

        public UICollection UIManager
        {
            get
            {
                return uiManager;
            }
        }

        public virtual void InitProcessList()
        {

        }

        public virtual void OnLeaveStage()
        {
            uiManager.ClearAllUI();
            Singleton.Instance.CleanUp();
        }

        public virtual void OnEnterStage()
        {
            // Each panel is registered by type with its name and a numeric id. An override of
            // OnEnterStage that skips the base call leaves these shared panels and events
            // unregistered.
            uiManager.RegisterUIPanel<ConfirmPanel>("ConfirmPanel", 1, true);
            uiManager.RegisterUIPanel<WaitingPanel>("WaitingPanel", 2, true);
            uiManager.RegisterUIPanel<WaitingADPanel>("WaitingADPanel", 5, true);
            uiManager.RegisterUIPanel<SimpleTipPanel>("SimpleTipPanel", 514, true);
            uiManager.RegisterUIPanel<UIBlackBackPanel>("UIBlackBackPanel", 628, true);
            uiManager.RegisterUIPanel<TipPanel>("TipPanel", 502, false);
            uiManager.RegisterUIPanel<StoryDramaPanel>("StoryDramaPanel", 677, true);
            uiManager.RegisterUIPanel<BoxTipPanel>("BoxTipPanel", 662, true);
			uiManager.RegisterUIPanel<HongBaoPanel>("HongBaoPanel", 704, true);

            RegistEvent();
        }

        #region 事件注册

        protected void RegistEvent()
        {
            // Routes each UIEventDefine event with a string argument to its handler. cashSuccess
            // and cashCancel both go to the same SendHongBaoGetYuERequest.
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.PreparePaySuccess, SingletonBase<ShopService>.Instance.OnPreparePaySuccees);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.PreparePayFail, SingletonBase<ShopService>.Instance.OnPreparePayFail);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.PayFinish, SingletonBase<ShopService>.Instance.OnPayFinish);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.PayFail, SingletonBase<ShopService>.Instance.OnPayFail);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.AdLoad, SDKUtil.OnADLoad);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.AdShow, SDKUtil.OnADShow);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.AdClick, SDKUtil.OnADClick);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.AdReward, SDKUtil.OnADReward);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.AdComplate, SDKUtil.OnADComplete);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.AdClose, SDKUtil.OnADClose);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.cashSuccess, SingletonBase<HongBaoService>.Instance.SendHongBaoGetYuERequest);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.cashCancel, SingletonBase<HongBaoService>.Instance.SendHongBaoGetYuERequest);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.SyncIncompleteOrders, SingletonBase<ShopService>.Instance.OnSyncIncompleteOrders);
        }
        #endregion



        public virtual void DoFrameUpdate(float delta)
        {
            // The UI frame update runs before pending UI actions are processed. UIManager is the
            // same collection as uiManager.
            uiManager.DoFrameUpdate(delta);
            UIManager.DoUIAction();

        }
    }
}
