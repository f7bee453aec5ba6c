/*
 * Entity for special items: it puts itself on GameLayer.ITEM2 on create, init and remove, ignores
 * match effect types, and offers empty throw-start and throw-end hooks for subclasses.
 */
using UnityEngine;

namespace IxroLia
{
    public class SpecialItemEntity : BaseItemEntity
    {
        #region 重载方法
        public override void OnCreate()
        {
            SetLayer(GameLayer.ITEM2);
        }

        public override void Init()
        {
            base.Init();
            SetLayer(GameLayer.ITEM2);
        }

        public override void ApplyEffectType(MatchType matchType)
        {

        }

        public override void OnRemove()
        {
            base.OnRemove();
            SetLayer(GameLayer.ITEM2);
        }
        #endregion

        public virtual void OnThrowStart()
        {
        }

        public virtual void OnThrowEnd()
        {
        }

    }
}
