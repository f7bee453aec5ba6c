/*
 * Renders a barrel. Init finds its image and Animator under the Mutong child. OnBind shows the
 * sprite for the current layer count. Each peeled layer swaps the sprite and fires the explode
 * trigger.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class BarrelItemEntity : BaseItemEntity
    {
        public Animator animator;
        Image icon;
        public static bool hasPlaySound;
        /// <summary>
        /// This is set in OnBind, so StartTranformationToLayer needs the entity to be bound first.
        /// </summary>
        BarrelItem realItem;
        public override void Init()
        {
            base.Init();
            icon = container.Find("Mutong/Mutong_Comp/Render").GetComponent<Image>();
            animator = container.Find("Mutong/Mutong_Comp").GetComponent<Animator>();
        }

        public override void OnBind()
        {
            base.OnBind();
            realItem = item as BarrelItem;
            ChangeIcon(realItem.LayerCount);
        }

        public void ChangeIcon(int layer)
        {
            string iconName = "";
            // Layers 1 to 3 each have their own sprite; any other value falls back to the layer-3
            // sprite.
            switch (layer)
            {
                case 1:
                    iconName = "barrel-barrel_01.png";
                    break;
                case 2:
                    iconName = "barrel-barrel_02.png";
                    break;
                case 3:
                    iconName = "barrel-barrel_03.png";
                    break;
                default:
                    iconName = "barrel-barrel_03.png";
                    break;
            }
            UITool.ChangeImage(icon, iconName);
        }
        public void PlayExporeAnim()
        {
            animator.SetTrigger("expore");
        }

        public void StartTranformationToLayer()
        {
            // BarrelItem calls this after lowering LayerCount, so the sprite already matches the
            // remaining layers.
            ChangeIcon(realItem.LayerCount);
            PlayExporeAnim();
        }
    }
}
