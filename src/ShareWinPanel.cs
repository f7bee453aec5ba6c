/*
 * Sets up the share-reward panel's lifecycle: OnInit runs the layout and event-registration steps,
 * both empty, OnShow does nothing, and OnDestroy only defers to the base panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace IxroLia
{
    /// <summary>
    /// 分享成功获得奖励的面板
    /// </summary>
    public class ShareWinPanel : BaseUIPanel {

        //UI初始化
        protected override void OnInit() {
            InitLayout();
            RegistUIEvent();
        }

        #region UI初始化UI和注册事件
        protected void InitLayout() {
        }

        protected void RegistUIEvent() {
        }

        #endregion

        #region 界面显示和处理逻辑

        protected override void OnShow(object param = null)
        {
            
        }
        #endregion

        #region 关闭界面和界面销毁时要做的处理
        protected override void OnDestroy()
        {
            base.OnDestroy();
            
        }
        #endregion
    }
}
