/*
 * Wraps a Unity GameObject for level code. SetObject has to run first: it caches the transform, a
 * child named Container (or the root when there is none) and that container's starting local
 * position and scale. SetLayer forwards to LayerManager only on a real change, while StoreState
 * and ResetState snapshot and restore the layer and sibling index. AddToUpdateList and
 * RemoveFromUpdateList register with LevelEntityManager behind the inUpdate flag, so calls must be
 * paired.
 */
using UnityEngine;

namespace IxroLia
{
    public class GameEntity
    {
        public GameObject gameObject;
        //游戏对象上一个可操作的物件
        public Transform transform;
        //控制旋转缩放
        public Transform container;
        protected Vector3 initPos;
        protected Vector3 initScale;
        public Vector3 basePos;
        protected GameLayer gameLayer = GameLayer.EMPTY;
        bool inUpdate;
        private GameLayer lastLayer;
        private int lastIndex;
        protected bool _stored = false;

        public void SetObject(GameObject obj)
        {
            gameObject = obj;
            transform = gameObject.transform;
            container = transform.Find("Container");
            if (container == null) container = transform;
            initPos = container.localPosition;
            initScale = container.localScale;
        }

        //需要在实体设置好位置之后
        public void SetBasePos()
        {
            basePos = transform.localPosition;
        }

        public void AddPosForBase(Vector3 ofsset)
        {
            // The offset is applied to basePos, not added to the current position: calling with
            // (0,1,0) twice still leaves the entity at basePos + (0,1,0).
            transform.localPosition = basePos + ofsset;
        }

        public bool IsSameLayer(GameEntity gameEntity)
        {
            return gameLayer == gameEntity.gameLayer;
        }

        public void SetToSameLayer(GameEntity gameEntity)
        {
            gameLayer = gameEntity.gameLayer;
        }

        public void StoreState(bool force = false)
        {
            // Only the first snapshot is kept; later calls do nothing unless force is true.
            if (_stored && !force) return;
            lastLayer = gameLayer;
            lastIndex = transform.GetSiblingIndex();
            _stored = true;
        }

        public void ResetState()
        {
            // Nothing is restored while the layer is the enum's zero value or before any
            // StoreState; _stored is not cleared here, so the same snapshot can be restored again.
            if (gameLayer == 0) return;
            if (!_stored) return;
            SetLayer(lastLayer);
            transform.SetSiblingIndex(lastIndex);
        }

        public void SetLayer(GameLayer layer)
        {
            if (gameLayer == layer) return;
            gameLayer = layer;
            LayerManager.Instance.ChangeLayer(transform, gameLayer);
        }

        public void ClearLayer()
        {
            // Unlike SetLayer, this does not notify LayerManager, so the next SetLayer to any
            // layer other than EMPTY calls ChangeLayer.
            gameLayer = GameLayer.EMPTY;
        }

        public void SetName(string _name)
        {
            if (gameObject != null)
            {
                gameObject.name = _name;
            }
        }

        public virtual void OnCreate()
        {
        }

        public virtual void Update()
        {
        }

        /// <summary>
        /// 要去加入到更新列表的一定要加入到管理列表
        /// 所有要处理的地方一定要注意配对
        /// </summary>
        public void AddToUpdateList()
        {
            if (inUpdate) return;
            inUpdate = true;
            LevelEntityManager.Instance.AddUpdateEntity(this);
        }

        public void RemoveFromUpdateList()
        {
            if (inUpdate)
            {
                inUpdate = false;
                LevelEntityManager.Instance.RemoveUpdateEntity(this);
            }
        }

        public void Deactive()
        {
            gameObject.SetActive(false);
        }

        public void Active()
        {
            gameObject.SetActive(true);
        }
    }
}
