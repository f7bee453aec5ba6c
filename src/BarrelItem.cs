/*
 * Runs a layered barrel blocker. Each counted explosion peels one layer and updates the entity's
 * sprite. On the last layer, TryExplode reports true instead. ExtractSubItem puts a random rocket,
 * bomb or magic ball on the barrel's cell and animates its appearance. SetData turns three detail
 * values into cumulative thresholds that the random draw compares against.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace IxroLia
{
    /// <summary>
    /// Barrel   木桶道具
    /// </summary>
    public class BarrelItem : Item
    {

        /// <summary>
        /// ExplodeBySuperMagicItem sets this to 1 before calling the base method, which puts the
        /// barrel on its last layer.
        /// </summary>
        public int LayerCount = 3;

        List<TileId> solidTileldList;

        /// <summary>
        /// Cumulative thresholds: rocket weight, then plus bomb weight, then plus magic-ball
        /// weight, with the last expected to equal 100.
        /// </summary>
        public int[] barrelWeights;

        public BarrelItem()
        {

        }

        public ItemType GetRandomBarrelItemType()
        {
            // For example, weights 20, 30 and 50 give thresholds 20, 50 and 100. A draw of 10
            // gives Rocket, 35 gives Bomb and 70 gives MagicBall. A draw equal to a threshold
            // falls into the lower band. SetData must have filled the array first.
            float random = Random.Range(0, 100f);

            if (random > barrelWeights[1])
            {
                return ItemType.MagicBall;
            }
            else if (random > barrelWeights[0])
            {
                return ItemType.Bomb;
            }
            return ItemType.Rocket;
        }

        MatchType GetRandomDiscTiled2MatchType(ItemType type)
        {
            MatchType matchType = MatchType.None;

            // Only a magic ball gets a match type, converted from a random solid tile through its
            // item type; other types get MatchType.None.
            if (type != ItemType.MagicBall)
            {
                return matchType;
            }

            TileId source = LevelDataManager.Instance.GetRandomSolidTile();
            matchType = EnumTools.ToMatchType(EnumTools.ToItemType(source));
            return matchType;
        }

        public override void SetData(ItemData data)
        {
            base.SetData(data);

            ItemDetail detail = data.detail;
            // Missing detail is logged and barrelWeights is left unset.
            if (detail == null)
            {
                Logger.LogError("木桶的property还没配置！！！");
                return;
            }

            barrelWeights = new int[3];
            barrelWeights[0] = detail.GetValue(14);
            barrelWeights[1] = barrelWeights[0] + detail.GetValue(15);
            barrelWeights[2] = barrelWeights[1] + detail.GetValue(16);
            // A total other than 100 is only logged; the thresholds are kept as built.
            if (barrelWeights[2] != 100)
            {
                Logger.LogError("权重总值不等于100！！！不合法！！！");
            }
        }


        public override ItemType GetItemType()
        {
            return ItemType.Barrel;
        }

        /// <summary>
        /// 是否能响应邻居的技能爆炸
        /// </summary>
        /// <returns></returns>
        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }
        public override void ExplodeBySuperMagicItem()
        {
            LayerCount = 1;
            base.ExplodeBySuperMagicItem();
        }
        public override bool CanCastShadow()
        {
            return true;
        }

        public override void PlayExSound()
        {
        }

        public override bool TryExplode()
        {
            if (ExFrame == Time.frameCount)
            {
                return false;
            }
            EffectEntity effect = EffectManager.Instance.ShowEffect(GameEffectType.BarrelDestroy, curCell);
            effect.PlayOnce();
            ExFrame = Time.frameCount;
            // For example, starting from 3: the first hit leaves 2 and the second leaves 1, and
            // both return false. The third hit plays the explode sound and returns true without
            // decrementing.
            if (LayerCount == 1)
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Barrel_Explode);
                return true;
            }
            LayerCount--;
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Barrel_Remove);
            // The entity reads LayerCount after the decrement, so it shows the remaining layer.
            ItemEntity.StartTranformationToLayer();
            return false;
        }

        Item _subItem;
        public override Item ExtractSubItem()
        {
            ItemType itemType = GetRandomBarrelItemType();
            MatchType matchType = GetRandomDiscTiled2MatchType(itemType);

            // The special item is created with the barrel's tile id, then the cell and the item
            // are linked both ways.
            _subItem = LevelManager.Instance.CreateSpecialItem(itemType, matchType, curCell, GetTileId());

            curCell.SetItem(_subItem);
            _subItem.SetCell(curCell);

            ItemEntity entity = LevelEntityManager.Instance.GetItemEntity(_subItem);
            // The new item pops from half scale to full scale over 0.4 seconds.
            entity.transform.localScale = Vector3.one * 0.5f;
            entity.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InOutCubic);
            ((SpecialItemEntity)entity).StartAnimations();
            return _subItem;
        }

        protected override void ShowExStartAnimation()
        {
        }

        private BarrelItemEntity barrelItemEntity;
        /// <summary>
        /// The entity is cached once it has been found; a null result is looked up again.
        /// </summary>
        private BarrelItemEntity ItemEntity
        {
            get
            {
                if (barrelItemEntity == null)
                {
                    barrelItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as BarrelItemEntity;
                }
                return barrelItemEntity;
            }
        }
    }
}
