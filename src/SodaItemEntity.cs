/*
 * Draws a SodaItem as a box with up to five bottles. Init builds the five SodaBottle wrappers and
 * the two preset layouts once, and OnBind hides every bottle, then shows one per colour from the
 * item's live list at the four- or five-slot positions. matchTypeItems maps each colour to its
 * bottle so RemoveBottle can hide that bottle, shake the box and set the other bottles shaking.
 * SodaBottle wraps one bottle's objects, image and animator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace IxroLia
{
    public class SodaItemEntity : ItemEntity
    {
        public Transform m_WrongTransform;
        private List<SodaBottle> sodaBottle;
        private Dictionary<MatchType, SodaBottle> matchTypeItems;
        private Animator m_BoxAnimator;
        private List<Vector3> m_FourPos;
        private List<Vector3> m_FivePos;

        /// <summary>
        /// Requires Init to have run, since Init creates the dictionary and the bottle list. The
        /// dictionary is cleared first because InitEntity adds every colour again.
        /// </summary>
        public override void OnBind()
        {
            base.OnBind();
            matchTypeItems.Clear();
            foreach (SodaBottle item in sodaBottle)
            {
                // All five bottles are hidden first, so the fifth slot stays hidden in the
                // four-colour layout.
                item.OnHideItem();
            }

            SodaItem item2 = (SodaItem)this.item;
            InitEntity(item2.GetMatchTypes());
        }

        public void InitEntity(List<MatchType> matchTypes)
        {
            // Any other count logs an error and returns with every bottle still hidden.
            if (matchTypes.Count != 4 && matchTypes.Count != 5)
            {
                Logger.LogError("Match数量错误！应该是4或者5个 也许是因为元素里橙色，目前不支持橙色");
                return;
            }

            // Slot i gets colour i and layout position i; each colour must appear once, because
            // Dictionary.Add throws on a repeated key.
            if (matchTypes.Count == 5)
            {
                for (int i = 0; i < matchTypes.Count; i++)
                {
                    sodaBottle[i].SetMatch(matchTypes[i]);
                    TaskManager.Instance.CreateTask(sodaBottle[i].ResetItem(m_FivePos[i]));
                    matchTypeItems.Add(matchTypes[i], sodaBottle[i]);
                }
            }
            else
            {
                for (int i = 0; i < matchTypes.Count; i++)
                {
                    sodaBottle[i].SetMatch(matchTypes[i]);
                    TaskManager.Instance.CreateTask(sodaBottle[i].ResetItem(m_FourPos[i]));
                    matchTypeItems.Add(matchTypes[i], sodaBottle[i]);
                }
            }
        }

        /// <summary>
        /// The colour must have been bound by InitEntity, or the dictionary lookup throws
        /// KeyNotFoundException. The returned FX point is where SodaItem starts its effect and
        /// collect animation.
        /// </summary>
        public Transform RemoveBottle(MatchType matchType)
        {
            Transform transform = matchTypeItems[matchType].PlayDestory();
            m_BoxAnimator.SetTrigger("Shake");
            foreach (var item in matchTypeItems)
            {
                if (item.Key != matchType)
                {
                    item.Value.PlayShake();
                }
            }
            return transform;
        }

        public override void Init()
        {
            base.Init();
            // Built only when m_FivePos is still null, so further Init calls on the same entity
            // reuse the bottles and layouts.
            if (m_FivePos == null)
            {
                this.m_FivePos = new List<Vector3>()
                {
                    new Vector3(17f,-14f,0f),
                    new Vector3(66.1f,-14f,0f),
                    new Vector3(-8.6f,-45f,0f),
                    new Vector3(41.8f,-45f,0f),
                    new Vector3(89.5f,-45f,0f)
                };
                this.m_FourPos = new List<Vector3>()
                {
                    new Vector3(18f,-13.6f,0f),
                    new Vector3(63f,-13.6f,0f),
                    new Vector3(15f,-45f,0f),
                    new Vector3(70f,-45f,0f)
                };
                // Fixed child paths under "Container" supply the box animator, the transform used
                // by the wrong-move animation, and the five bottle objects Soda1 to Soda5.
                var rootTrans = this.container.Find("Container");
                this.m_BoxAnimator = rootTrans.GetComponent<Animator>();
                this.m_WrongTransform = rootTrans.Find("Render");
                this.matchTypeItems = new Dictionary<MatchType, SodaBottle>();
                var soda1 = rootTrans.Find("Render/SodaContainer/Soda1").gameObject;
                var soda2 = rootTrans.Find("Render/SodaContainer/Soda2").gameObject;
                var soda3 = rootTrans.Find("Render/SodaContainer/Soda3").gameObject;
                var soda4 = rootTrans.Find("Render/SodaContainer/Soda4").gameObject;
                var soda5 = rootTrans.Find("Render/SodaContainer/Soda5").gameObject;
                SodaBottle bottle1 = new SodaBottle();
                SodaBottle bottle2 = new SodaBottle();
                SodaBottle bottle3 = new SodaBottle();
                SodaBottle bottle4 = new SodaBottle();
                SodaBottle bottle5 = new SodaBottle();
                bottle1.InitItem(soda1);
                bottle2.InitItem(soda2);
                bottle3.InitItem(soda3);
                bottle4.InitItem(soda4);
                bottle5.InitItem(soda5);
                this.sodaBottle = new List<SodaBottle>() { bottle1, bottle2, bottle3, bottle4, bottle5 };
            }
        }
    }
     
    public class SodaBottle
    {

        /// <summary>
        /// m_AniStartLocalPostion holds the animator transform's starting local position so
        /// ResetItem can undo any movement left by shake animations.
        /// </summary>
        private Animator m_Animator;
        private Transform m_FxTransform;
        private GameObject m_MainObj;
        private GameObject m_Render;
        private Image m_Image;
        private string m_PlayAniKey;
        private Vector3 m_AniStartLocalPostion;

        public void InitItem(GameObject go)
        {
            this.m_MainObj = go;
            this.m_Render = go.transform.Find("Render").gameObject;
            this.m_FxTransform = go.transform.Find("FxPoint");
            this.m_Animator = go.transform.Find("Render/GlassBottle").GetComponent<Animator>();
            this.m_Image = go.transform.Find("Render/GlassBottle/Glass01/Image").GetComponent<Image>();
            this.m_PlayAniKey = "Run";
            this.m_AniStartLocalPostion = this.m_Animator.transform.localPosition;
        }

        /// <summary>
        /// Colours without their own image, including None, fall back to the green bottle image.
        /// </summary>
        public void SetMatch(MatchType match)
        {
            string imgName = null;
            switch (match)
            {
                case MatchType.Green:
                    imgName = "bottle_wawa_green.png";
                    break;
                case MatchType.Blue:
                    imgName = "bottle_wawa_blue.png";
                    break;
                case MatchType.Yellow:
                    imgName = "bottle_wawa_yellow.png";
                    break;
                case MatchType.Purple:
                    imgName = "bottle_wawa_purple.png";
                    break;
                case MatchType.Red:
                    imgName = "bottle_wawa_red.png";
                    break;
                default:
                    imgName = "bottle_wawa_green.png";
                    break;
            }
            UITool.ChangeImage(this.m_Image,imgName);
        }

        /// <summary>
        /// Shows the bottle, sets the "Run" value back to 0 and restores the animator's pose and
        /// the slot position while the animator is disabled; the animator is re-enabled only after
        /// a 0.02 s wait.
        /// </summary>
        public IEnumerator ResetItem(Vector3 pos)
        {
            this.m_MainObj.SetActive(true);
            this.m_Render.SetActive(true);
            this.m_Animator.SetInteger(m_PlayAniKey,0);
            this.m_Animator.enabled = false;
            this.m_Animator.transform.localEulerAngles = Vector3.zero;
            this.m_Animator.transform.localPosition = m_AniStartLocalPostion;
            this.m_MainObj.transform.localPosition = pos;
            yield return TaskManager.Instance.GetWaitForSecond(0.02f);
            this.m_Animator.enabled = true;
        }

        /// <summary>
        /// Only the render child is hidden; the bottle object stays active and its FX point is
        /// returned for placing effects.
        /// </summary>
        public Transform PlayDestory()
        {
            this.m_Render.SetActive(false);
            return m_FxTransform;
        }

        public void PlayShake()
        {
            // The int Random.Range excludes 5, so the shake value is 1 to 4 and never the 0 set by
            // ResetItem.
            var index = Random.Range(1, 5);
            this.m_Animator.SetInteger(this.m_PlayAniKey, index);
        }

        public void OnHideItem()
        {
            this.m_MainObj.SetActive(false);
        }
    }
}
