/*
 * The base class for UI widgets that wrap a GameObject. Make creates a component, adds it to an
 * optional parent's child list and panel, then binds it to a child found by path. Subclasses hook
 * OnInit, OnUpdate and OnHide. Init stores the component on the object's EventParam so it can be
 * reached from the GameObject. Dispose tears down children recursively and unregisters from the
 * panel. The static and instance helpers find children and components by path and load sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia.UIComponent
{
    public class GameUIComponent
    {
        public GameObject gameObject;

        List<GameUIComponent> children = new List<GameUIComponent>();

        /// <summary>
        /// Searches only below root through Transform.Find. On a miss, it logs and returns false,
        /// leaving gameObject null and OnInit uncalled.
        /// </summary>
        public bool Init(string id, GameObject root)
        {
            Transform tf = root.transform.Find(id);
            if (tf == null)
            {
                Debug.Log("GameUIComponent can not found:" + id);
                return false;
            }
            else
            {
                Init(tf.gameObject);
                return true;
            }
        }

        public void Init(GameObject go)
        {
            gameObject = go;
            // Links the GameObject back to this component before OnInit runs, so subclasses see
            // gameObject already set.
            EventParam ep = EventParam.Get(gameObject);
            ep.parameter = this;
            OnInit();
        }

        protected virtual void OnInit() { }

        public virtual void Dispose()
        {
            // Children are disposed depth-first, then the list is cleared, so a second Dispose
            // does nothing to them.
            foreach (GameUIComponent com in children)
            {
                com.Dispose();
            }
            children.Clear();

            if (LogicHandler != null)
            {
                LogicHandler.RemoveComponent(this);
            }
        }

        public virtual void OnHide() { }

        public virtual void OnUpdate(float delta) { }

        public bool Visible
        {
            set
            {
                // Unity's object check also treats destroyed objects as missing. In that case the
                // setter does nothing and the getter returns false.
                if (!gameObject)
                {
                    return;
                }
                if (value != gameObject.activeSelf)
                {
                    gameObject.SetActive(value);
                }
            }
            get
            {
                if (!gameObject)
                {
                    return false;
                }
                return gameObject.activeSelf;
            }
        }

        public BaseUIPanel LogicHandler
        {
            get;
            set;
        }

        public object Parameter
        {
            set;
            get;
        }

        public static T Make<T>(string id, GameObject root, BaseUIPanel logic, GameUIComponent parent = null) where T : GameUIComponent, new()
        {
            T component = new T();
            // Registration happens before Init. If the lookup fails, this returns null while the
            // component stays in the parent's and panel's lists.
            if (parent != null)
            {
                parent.children.Add(component);
            }
            if (logic != null)
            {
                component.LogicHandler = logic;
                logic.AddComponent(component);
            }
            if (!component.Init(id, root))
            {
                return null;
            }
            return component;
        }

        /// <summary>
        /// The instance overloads use this component as the parent and its panel as the logic. The
        /// single-argument form searches under this component's own object.
        /// </summary>
        public T Make<T>(string id, GameObject root) where T : GameUIComponent, new()
        {
            return Make<T>(id, root, LogicHandler, this);
        }

        public T Make<T>(string id) where T : GameUIComponent, new()
        {
            return Make<T>(id, gameObject);
        }

        /// <summary>
        /// Binds to root itself rather than to a child. The component joins children only when a
        /// panel is set.
        /// </summary>
        public T Make<T>(GameObject root) where T : GameUIComponent, new()
        {
            T component = new T();
            if (LogicHandler != null)
            {
                children.Add(component);
                component.LogicHandler = LogicHandler;
                LogicHandler.AddComponent(component);
            }
            component.Init(root);
            if (component.gameObject == null)
            {
                return null;
            }
            return component;
        }

        /// <summary>
        /// Prefers a component on the object itself, then the first match among its children,
        /// including inactive ones. Returns null if none is found.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                T[] children = gameObject.GetComponentsInChildren<T>(true);
                if (children.Length > 0)
                {
                    component = children[0];
                }
            }
            return component;
        }

        public T[] GetComponents<T>() where T : Component
        {
            T[] children = gameObject.GetComponentsInChildren<T>(true);
            return children;
        }

        public GameObject GetGameObjectByPath(string name)
        {
            return GetGameObjectByPath(gameObject, name);
        }

        public GameObject GetGameObjectByPath(GameObject root, string path)
        {
            GameObject obj = null;
            if (root != null)
            {
                var goTransform = root.transform.Find(path);
                if (goTransform != null)
                {
                    obj = goTransform.gameObject;
                }
            }
            return obj;
        }

        public static T CreateInstance<T>(string id) where T : GameUIComponent, new()
        {
            T t = new T();
            // Instantiates a Resources prefab by id without calling Init, so OnInit has not run
            // and no EventParam link exists.
            t.gameObject = Object.Instantiate(Resources.Load(id)) as GameObject;
            return t;
        }

        public T GetUIComponentByPath<T>(string name) where T : Component
        {
            return GetUIComponentByPath<T>(gameObject, name);
        }

        public static T GetUIComponentByPath<T>(GameObject root, string path) where T : Component
        {
            // Returns null when root is null, when the path is not found, or when the object has
            // no T.
            T target = null;
            if (root != null)
            {
                var goTransform = root.transform.Find(path);
                if (goTransform != null)
                {
                    target = goTransform.GetComponent<T>();
                }
            }
            return target;
        }

        public static void ChangeImageSprite(Image image, string assetName, bool setNativeSize = true)
        {
            // A null or empty name, or an asset that fails to load, clears the sprite. On success,
            // the image is resized to the sprite unless setNativeSize is false.
            if (string.IsNullOrEmpty(assetName))
            {
                image.sprite = null;
                return;
            }
            Sprite asset = AssetBundleManager.GetInstance().LoadAsset(assetName, typeof(Sprite), false) as Sprite;
            if (asset != null)
            {
                image.sprite = asset;
                if (setNativeSize)
                {
                    image.SetNativeSize();
                }
            }
            else
            {
                image.sprite = null;
            }
        }

        public static void AddTriggerListener(GameObject go, UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> action, UnityEngine.EventSystems.EventTriggerType type)
        {
            // Passes the registration to ILScriptManager with the argument order changed to
            // object, type, action.
            ILScriptManager.Instance().AddEventTrigger(go, type, action);
        }
    }
}
