/*
 * Serves as the base for UI panels. Init binds the root object and UICollection. Show and Hide
 * toggle the root and call OnShow and OnHide, which register and unregister events. Destory
 * unregisters events and destroys the root. Components made with Make are tracked in a list, and
 * OnFrameUpdate ticks a snapshot array that is rebuilt only after the list changes. The class also
 * provides lookups by name or path, sibling-index depth and a scale-bounce popup animation.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace IxroLia
{
	public abstract class BaseUIPanel :IUIPanel
	{
		public GameObject mRoot = null;
		public UICollection mUIManager = null;

		private int depth = 0;
		private List<GameUIComponent> components = new List<GameUIComponent>();
		private GameUIComponent[] copiedComponents = null;
		private bool needSync = false;
		public bool CanClose = true;
		public bool isOpenStatus = false;

		protected short mUIId = 0;
        protected bool canClickedBlack = false;

        #region 生命周期

        /// <summary>
        /// 获取UI的类型
        /// </summary>
        /// <returns></returns>
        public virtual UIConst.UIType GetUIType()
		{
			return UIConst.UIType.Normal;
		}

		public virtual int GetDepth()
		{
			// Popups sit one above NormalUIMaxDepth; every other panel returns 1.
			if (GetUIType() == UIConst.UIType.PopUp)
			{
				return UIConst.NormalUIMaxDepth + 1;
			}
			
			return 1;
		}

		/// <summary>
		/// 初始化。在UIManager创建一个UI是调用
		/// </summary>
		/// <param name="rootTrans"></param>
		public virtual void Init(GameObject rootObj, UICollection uiManager)
		{
			mRoot = rootObj;
			mUIManager = uiManager;
			OnInit();
		}

		/// <summary>
		/// 显示（非第一次显示)
		/// </summary>
		public void Show(object param = null)
		{
			// Before Init sets mRoot, Show does nothing, so OnShow and event registration are
			// skipped as well.
			if (mRoot == null)
			{
				return;
			}

			mRoot.SetActive(true);
			OnShow(param);
		}

		/// <summary>
		/// 隐藏
		/// </summary>
		public void Hide()
		{
			if (mRoot == null)
			{
				return;
			}

			mRoot.SetActive(false);
			OnHide();
		}

        /// <summary>
        /// 删除
        /// </summary>
        public void Destory()
		{
			// OnDestroy runs even when there is no root to destroy.
			OnDestroy();

			if (mRoot != null)
			{
				UnityEngine.Object.Destroy(mRoot);
			}
		}

		#endregion

		/// <summary>
		/// 制作子控件UI
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="name"></param>
		/// <returns></returns>
		protected T Make<T>(string name) where T : GameUIComponent, new()
		{
			T t = Make<T>(name, mRoot);
			return t;
		}

		protected T Make<T>(string name, GameObject root) where T : GameUIComponent, new()
		{
			T gui = new T();
			gui.LogicHandler = this;
			// Only a component whose Init succeeds is tracked; on failure the method returns null.
			bool success = gui.Init(name, root);
			if (success)
			{
				AddComponent(gui);
			}
			return success ? gui : null;
		}

		protected T Make<T>(GameObject root) where T : GameUIComponent, new()
		{
			T gui = new T();
			gui.LogicHandler = this;
			// This overload ignores the Init result and always tracks the component.
			gui.Init(root);
			AddComponent(gui);
			return gui;
		}

		public void AddComponent(GameUIComponent comp)
		{
			// Components owned by another panel are ignored, so each panel updates only its own.
			if (comp.LogicHandler == this)
			{
				components.Add(comp);
				needSync = true;
			}
		}

		public void RemoveComponent(GameUIComponent comp)
		{
			if (comp.LogicHandler == this)
			{
				components.Remove(comp);
				needSync = true;
			}
		}

		#region 窗口事件注册
		protected virtual void RegistEvent()
		{

		}

		/// <summary>
		/// 反注册
		/// </summary>
		protected virtual void UnRegistEvent()
		{

		}
		#endregion
		protected virtual void OnInit()
		{
			
		}
		protected virtual void OnShow(object param = null)
		{
			isOpenStatus = true;
			RegistEvent();
		}
		protected virtual void OnHide()
		{
			isOpenStatus = false;
			UnRegistEvent();
		}
		protected virtual void OnDestroy()
		{
			UnRegistEvent();
		}
		
		/// <summary>
		/// 是否二级界面
		/// </summary>
		/// <returns></returns>
		public virtual bool IsOpenSecond()
		{
			return false;
		}
		

		public virtual void OnFrameUpdate(float delta)
		{
			// Iterating the snapshot means adding or removing components during an OnUpdate takes
			// effect on the next frame.
			GameUIComponent[] copies = GetCopiedComonents();
			for(int i=0; i<copies.Length; ++i)
			{
				copies[i].OnUpdate(delta);
			}
		}

		

		#region 按钮助手
		public T GetUIComponent<T>(string name) where T : Component
		{
			return GetUIComponent<T>(mRoot, name);
		}

		static T GetUIComponent<T>(GameObject root, string name) where T : Component
		{
			if (root != null)
			{
				// Inactive children are included, and the first component in the array whose
				// object name matches is returned.
				T[] components = root.GetComponentsInChildren<T>(true);
				for (int i = 0; i < components.Length; ++i)
				{
					if (components[i].gameObject.name == name)
					{
						return components[i];
					}
				}
			}

			return null;
		}

		public T GetUIComponentByPath<T>(string name) where T : Component
		{
			return GetUIComponentByPath<T>(mRoot, name);
		}
		public static T GetUIComponentByPath<T>(GameObject root, string path) where T : Component
		{
			T component = null;

			if (root != null)
			{
				Transform tf = root.transform.Find(path);
				if (tf != null)
				{
					component = tf.GetComponent<T>();
				}
			}

			

			return component;
		}

		public List<T> GetUIComponentsByPath<T>(string name) where T : Component
		{
			return GetUIComponentsByPath<T>(mRoot, name);
		}
		public static List<T> GetUIComponentsByPath<T>(GameObject root, string path) where T : Component
		{
			// Returns null rather than an empty list when the root or path is missing; inactive
			// children are skipped here.
			List<T> components = null;

			if (root != null)
			{
				Transform tf = root.transform.Find(path);
				if (tf != null)
				{
					components = new List<T>(tf.GetComponentsInChildren<T>());
				}
			}
			return components;
		}


		public GameObject GetSelf()
		{
			return mRoot.gameObject;
		}

		public GameObject GetGameObjectByPath(string name)
		{
			return GetGameObjectByPath(mRoot, name);
		}

		public static GameObject GetGameObjectByPath(GameObject root, string path)
		{
			GameObject game = null;

			if (root != null)
			{
				Transform tf = root.transform.Find(path);
				if (tf != null)
				{
					game = tf.gameObject;
				}
			}
			return game;
		}
		#endregion
		#region UIProperty
		private GameUIComponent[] GetCopiedComonents()
		{
			if (copiedComponents == null)
			{
				copiedComponents = new GameUIComponent[0];
			}

			// The array is copied only after an Add or Remove, so frames without changes reuse the
			// same snapshot.
			if (needSync)
			{
				copiedComponents = new GameUIComponent[components.Count];
				int j = 0;
				for (int i = 0; i < components.Count; ++i)
				{
					copiedComponents[j++] = components[i];
				}
				needSync = false;
			}
			return copiedComponents;
		}
		#endregion
		public int Depth
		{
			get
			{
				return depth;
			}
			set
			{
				depth = value;
				// Setting the depth moves the root to that sibling index, which draws it over
				// earlier siblings.
				mRoot.transform.SetSiblingIndex(depth);
			}
		}

		public short UIId
		{
			get { return mUIId; }
			set { mUIId = value; }
		}

        public bool CanClickedBlack
        {
            get { return canClickedBlack; }
            set { canClickedBlack = value; }
        }

        #region virtual deal class
        public virtual void PopupCreated(object param)
		{
			// By default a created popup simply shows with its parameter.
			Show(param);
		}
		#endregion

		#region virtual deal animation
		Sequence _inAnimation;
		public virtual void PlayPopupInAnimation()
		{
            float oriScale = mRoot.transform.localScale.x;
			_inAnimation = DOTween.Sequence();
            // The panel starts at 0.7 scale and grows to 1.02 by 0.2 seconds. It squashes to 0.95
            // by 0.98 by 0.3 seconds, then settles at 1.0 by 0.4 seconds.
            mRoot.transform.localScale = Vector3.one * 0.7f;
            _inAnimation.Append(mRoot.transform.DOScale(1.02f, 0.2f));
			_inAnimation.Insert(0.20f, mRoot.transform.DOScaleX(0.95f, 0.1f));
			_inAnimation.Insert(0.20f, mRoot.transform.DOScaleY(0.98f, 0.1f));
			_inAnimation.Insert(0.30f, mRoot.transform.DOScaleX(1.0f, 0.1f));
            _inAnimation.Insert(0.30f, mRoot.transform.DOScaleY(1.0f, 0.1f));
			_inAnimation.OnComplete(()=>{_inAnimation = null;});
		}

        public virtual Sequence PlayPopupOutAnimation()
		{
            // Kill(true) completes a running in-animation at once; the base method itself returns
            // no out sequence.
            if (_inAnimation != null && _inAnimation.IsPlaying())
			{
				_inAnimation.Kill(true);
			}
			return null;
		}
		#endregion
	}
}
