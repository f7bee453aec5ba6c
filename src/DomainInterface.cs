/*
 * Declares contracts shared across the game: a UI manager that registers panels and looks them up
 * by short ID and parent type, the panel lifecycle it drives (show with a parameter, per-frame
 * update, hide, destroy), animation triggers tied to an owner ID with a recycled flag, and an
 * eater of an item on a cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public interface IUIManager
    {
        T RegisterUIPanel<T>(string rootName, short uiId,  bool canClickBlack = true) where T : class,IUIPanel;

        IUIPanel GetUIPanel(short UIID, UICollection.EUIParentType parent);

        void ClearAllUI();
    }

    public interface IUIPanel
    {
        short UIId
        {
            set;
            get;
        }

        bool CanClickedBlack
        {
            get;
            set;
        }

        UIConst.UIType GetUIType();

        int GetDepth();

        void Show(object param);

        void Hide();

        void OnFrameUpdate(float delta);

        void Destory();

        bool IsOpenSecond();
    }

    public interface IAnimTrigger
    {
        ListenerType GetListenerType();

        void OnCreate();

        void OnAnimStart();
        void OnAnimEnd(float endSpeed);
        bool recycled
        {
            get;
            set;
        }

        int ownerId
        {
            get;
            set;
        }

        void End();
    }

    public interface IEatController
    {
        /// <summary>
        /// Returns an IEnumerator, so a caller can step it as a Unity coroutine across frames.
        /// </summary>
        IEnumerator Eat(Item item, Cell cell);
    }
}
