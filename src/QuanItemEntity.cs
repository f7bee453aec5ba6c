/*
 * View for the colour-changing item, with a static Render image and a QuanRotate animation object.
 * PlayChangeAni hides the image, sets the sprite for the new colour and shows the animation. After
 * the first clip's length, OnHideRender turns the animation off and shows the image again. The
 * entity joins the update list only after OnMoveToSpecial and leaves it on removal.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia {
    public class QuanItemEntity : ItemEntity {
        public Image render;
        public GameObject ani;

        private float waittime;
        private bool isSpecialMove;

        public override void Init() {
            base.Init();
            // Child lookups and the clip length are read once, guarded by render being unset. The
            // wait time is the length of the first clip in the animator.
            if (render == null) {
                this.render = container.Find("Render").GetComponent<Image>();
                this.ani = container.Find("QuanRotate").gameObject;
                var res = this.ani.GetComponent<Animator>().runtimeAnimatorController;
                var clip = res.animationClips[0];
                waittime = clip.length;
                this.renderSize = this.render.GetComponent<RectTransform>().sizeDelta;
            }
        }

        private System.Collections.IEnumerator OnHideRender() {
            yield return TaskManager.Instance.GetWaitForSecond(waittime);
            this.ani.SetActive(false);
            this.render.gameObject.SetActive(true);
        }

        public override void OnBind() {
            base.OnBind();
            UITool.ChangeImage(this.render, "quan_0");
            // On bind the entity shows the plain sprite with the animation off, whatever colour it
            // had before.
            this.render.gameObject.SetActive(true);
            this.ani.gameObject.SetActive(false);
        }

        /// <summary>
        /// Any other colour falls back to the plain sprite and logs an error; the animation still
        /// plays.
        /// </summary>
        public void PlayChangeAni(MatchType match) {
            this.render.gameObject.SetActive(false);
            switch (match) {
                case MatchType.Red:
                    UITool.ChangeImage(this.render, "quan_1");
                    break;
                case MatchType.Yellow:
                    UITool.ChangeImage(this.render, "quan_2");
                    break;
                case MatchType.Green:
                    UITool.ChangeImage(this.render, "quan_3");
                    break;
                case MatchType.Orange:
                    UITool.ChangeImage(this.render, "quan_4");
                    break;
                case MatchType.Blue:
                    UITool.ChangeImage(this.render, "quan_5");
                    break;
                case MatchType.Purple:
                    UITool.ChangeImage(this.render, "quan_6");
                    break;
                default:
                    UITool.ChangeImage(this.render, "quan_0");
                    Logger.LogError("quan color is error!");
                    break;
            }
            this.ani.SetActive(true);

            // Runs the wait as a task so that the sprite swap lands after the rotate animation.
            TaskManager.Instance.CreateTask(this.OnHideRender());
        }

        public override void OnMoveToSpecial() {
            isSpecialMove = true;
            AddToUpdateList();
        }

        /// <summary>
        /// Removes itself from the update list only if OnMoveToSpecial added it, which keeps adds
        /// and removes paired.
        /// </summary>
        public override void OnRemove() {
            if (isSpecialMove) {
                isSpecialMove = false;
                RemoveFromUpdateList();
            }
            base.OnRemove();
        }

        public override Sprite GetSprite() {
            return this.render.sprite;
        }
    }
}
