/*
 * View for a jelly item, built from a static render object and a Spine skeleton that plays a
 * one-shot directional animation on the ITEM2 layer. ShowAni shows the skeleton, moves it to that
 * layer and starts the Up, Down, Left or Right animation chosen by a number. When an animation
 * completes, ShowAniEnd clears the track, hides the skeleton, reparents it under the entity and
 * notifies the jelly item if CellTools reports it available. ShowInCell pops the container in and,
 * after a further random delay, triggers one UpEffect on the jelly.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

namespace IxroLia
{
    public class JellyItemEntity:ItemEntity
    {
        public GameObject m_Render;

        public SkeletonGraphic m_Ani;

        public override void Init() 
        {
            base.Init();
            // Child lookups happen only while m_Render is still unset, so the Complete handler is
            // subscribed once per entity even when a pooled entity is initialised again.
            if (m_Render == null)
            {
                m_Render = container.Find("Render").gameObject;
                m_Ani = container.Find("Ani").GetComponent<SkeletonGraphic>();
                m_Ani.AnimationState.Complete += ShowAniEnd;
            }
        }

        public override void OnRemove()
        {
            // Puts the skeleton back under the container, clears track 0 and hides it before the
            // base reset.
            m_Ani.transform.SetParent(container);
            m_Ani.AnimationState.SetEmptyAnimation(0, 0);
            m_Ani.gameObject.SetActive(false);
            base.OnRemove();
        
        }

        public override void OnBind()
        {
            base.OnBind();
            m_Ani.gameObject.SetActive(false);
        }

        public override void HidenRender()
        {
            m_Render.SetActive(false);
        }

        public override void ShowRender()
        {
            m_Render.SetActive(true);
        }

        public void ShowAniEnd(TrackEntry trackEntry)
        {
            // The track is cleared only when the finished entry is not already the empty
            // animation.
            if (trackEntry.Animation.Name != "<empty>")
            {
                m_Ani.AnimationState.SetEmptyAnimation(0, 0);
            }
            m_Ani.gameObject.SetActive(false);
            // Here the skeleton goes under the entity's own transform, whereas OnRemove puts it
            // back under the container.
            m_Ani.transform.SetParent(transform);
            // Hard cast, so the bound item must be a JellyItem when an animation completes.
            JellyItem jellyItem = (JellyItem)item;
            if (CellTools.Available(jellyItem))
            {
                jellyItem.OnAnimEnd();
            }
        }

        public void ShowAni(int ani)
        {
            m_Ani.gameObject.SetActive(true); 

            LayerManager.Instance.ChangeLayer(m_Ani.transform, GameLayer.ITEM2);

            // 1 plays Left, 2 Up, 3 Right and 4 Down; any other value leaves the skeleton shown
            // with no new animation started.
            switch (ani)
            {
                case 2:
                    m_Ani.AnimationState.SetAnimation(0, "Up", false);
                    break;
                case 4:
                    m_Ani.AnimationState.SetAnimation(0, "Down", false);
                    break;
                case 1:
                    m_Ani.AnimationState.SetAnimation(0, "Left", false);
                    break;
                case 3:
                    m_Ani.AnimationState.SetAnimation(0, "Right", false);
                    break;
                default:
                    break;
            }
        }
        private void DoAnimOnce(Sequence anim)
        {
            // After a random wait of 1.85 to 2.35 seconds, the callback does nothing if the entity
            // no longer holds a JellyItem. Otherwise it plays a sound for 31 of the 100 possible
            // values from Range(0, 100), which are 0 to 30, and calls UpEffect.
            anim.AppendInterval(UnityEngine.Random.Range(1.85f, 2.35f));
            anim.AppendCallback(() => 
            {
                JellyItem jelly = item as JellyItem;
                if (jelly == null)
                {
                    return;
                }
                if (UnityEngine.Random.Range(0, 100) <= 30)
                {
                    SoundManager.Instance.PlayAudioAccos(SoundType.Game_Jelly_StarSpread);
                }
                jelly.UpEffect();
                    
            });
        }

        public override Sprite GetSprite()
        {
            return m_Render.GetComponent<Image>().sprite;
        }


        public override void ShowInCell()
        {
            if (container != null)
            {
                var anim = DOTween.Sequence();
                container.gameObject.SetActive(true);
                container.localScale = Vector3.one * 0.3f;
                // The pop-in tween lasts a random 0.7 to 1 second, and the delayed effect is
                // appended after it in the same sequence.
                anim.Append(container.DOScale(1, UnityEngine.Random.Range(0.7f, 1f)));
                DoAnimOnce(anim);
            }
        }
    }
}
