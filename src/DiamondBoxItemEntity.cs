/*
 * Drives the view of one board item that has a multi-image animated part. Init caches the
 * animation, its Canvas and several images found by fixed child paths. OnBind runs the bound
 * item's Update while the container is briefly active, then deactivates the container.
 * RefreshState switches between a static pose and an animated mode. The static pose removes the
 * Canvas, disables the Animation and shows one image chosen by state. The animated mode adds a
 * sorting Canvas if none exists, shows all the images and plays one of two clips. GetSprite loads
 * the item's sprite from an asset bundle.
 */
using DG.Tweening;
using IxroLia;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class DiamondBoxItemEntity : ItemEntity
    {
        public DiamondBoxItemEntity()
        {
        }

        public override void Init()
        {
            base.Init();
            // Each path must exist. transform.Find returns null for a missing child, and the
            // following member access then throws.
            anim = transform.Find("Container/Bang/Bang_Comp").transform.GetComponent<Animation>();
            canvas = anim.gameObject.GetComponent<Canvas>();
            image1 = anim.transform.Find("Bang_UP01").GetComponent<Image>();
            image2 = anim.transform.Find("Bang_UP02").GetComponent<Image>();
            image3 = anim.transform.Find("Bang_UP03").GetComponent<Image>();
            imageUp = anim.transform.Find("Bang_UP").GetComponent<Image>();
            zhenZhu = anim.transform.Find("Zhenzhu").GetComponent<Image>();
        }

        public override void OnBind()
        {
            base.OnBind();
            container.gameObject.SetActive(true);
            ((DiamondBoxItem)item).Update();
            // The container is left inactive after binding, whatever state it was in before.
            container.gameObject.SetActive(false);
        }

        public void RefreshState(bool state, bool isFIrst)
        {
            string animClip = string.Empty;
            if (isFIrst == true)
            {
                if (this.canvas != null)
                    GameObject.Destroy(canvas);
                anim.enabled = false;
                anim.transform.localPosition = Vector3.zero;
                zhenZhu.transform.localPosition = Vector3.zero;
                // A true state shows only image2, raised by 3 units. A false state shows only
                // imageUp, at the origin.
                if (state == true)
                {
                    image1.gameObject.SetActive(false);
                    image2.gameObject.SetActive(true);
                    image2.transform.localPosition = new Vector3(0, 3, 0);
                    image3.gameObject.SetActive(false);
                    imageUp.gameObject.SetActive(false);
                }
                else
                {
                    image1.gameObject.SetActive(false);
                    image2.gameObject.SetActive(false);
                    image3.gameObject.SetActive(false);
                    imageUp.gameObject.SetActive(true);
                    imageUp.transform.localPosition = Vector3.zero;
                }
            }
            else
            {
                // The added Canvas overrides sorting, so this part draws on the "Item" sorting
                // layer at order 1, apart from its parent's order.
                if (canvas == null)
                {
                    canvas = anim.gameObject.AddComponent<Canvas>();
                    canvas.overrideSorting = true;
                    canvas.sortingLayerName = "Item";
                    canvas.sortingOrder = 1;
                }
                anim.enabled = true;
                image1.gameObject.SetActive(true);
                image2.gameObject.SetActive(true);
                image3.gameObject.SetActive(true);
                imageUp.gameObject.SetActive(true);
                animClip = state ? "Bang_Comp" : "Bang_Comp_Down";
                anim.Play(animClip);
            }
        }

        public override Sprite GetSprite()
        {
            // The asset is loaded on every call, and the result is null if it is not a Sprite.
            Sprite sprite = AssetBundleManager.GetInstance().LoadAsset("T_bang.png", typeof(Sprite), false) as Sprite;

            return sprite;
        }

        private Animation anim;

        private Canvas canvas;

        private Image image1;

        private Image image2;

        private Image image3;

        private Image imageUp;

        private Image zhenZhu;
    }
}
