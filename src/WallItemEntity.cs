/*
 * Draws a fan item on the board that sits under a cloud, and animates the cloud flying off and the
 * fan spinning. Init finds and caches the child objects once. OnBind then resets the cloud and fan
 * for each bound item and registers the entity for per-frame updates. OnUpdateItem shows and
 * colours the fan only on the master item, and UpdateCount draws the count and sets the spin speed
 * from how full the capacity is. MakeSequence must run before PlayCloudFly, which replays the
 * paused tween built there. PlayFanAni sets m_Running so Update keeps speeding up the spin, and
 * OnRemove kills the tween and unregisters.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    public class WallItemEntity : BaseItemEntity
    {
        /// <summary>
        /// 容器
        /// </summary>
        private GameObject m_MainContainer;
        /// <summary>
        /// 计数
        /// </summary>
        private Image m_Count1;
        /// <summary>
        /// Tens digit image. It is shown only when the count is 10 or more, and m_Count1 then holds
        /// the units digit.
        /// </summary>
        private Image m_Count2;
        /// <summary>
        /// 风扇叶子
        /// </summary>
        private Image m_Wing;
        /// <summary>
        /// The second and third blades get the same sprite as m_Wing in OnUpdateItem.
        /// </summary>
        private Image m_Wing2;
        private Image m_Wing3;
        /// <summary>
        /// 披风
        /// </summary>
        private Image m_BottomBg;
        /// <summary>
        /// 数据
        /// </summary>
        private WallItem m_SelfItem;
        /// <summary>
        /// 吸引动画
        /// </summary>
        private Sequence m_Sq;
        /// <summary>
        /// 出现动画
        /// </summary>
        private Animator m_Ani;
        /// <summary>
        /// Animator on the blade group; its speed is set from m_Speed and controls how fast the fan
        /// turns.
        /// </summary>
        private Animator m_RotateAni;

        /// <summary>
        /// Cloud image that the sequence fades out. OnBind picks its sprite at random and resets
        /// its colour to opaque white.
        /// </summary>
        private Image m_RealRender;
        /// <summary>
        /// Cloud root that the sequence moves away from the item. OnBind puts it back at the local
        /// origin.
        /// </summary>
        private Transform m_CloudTransform;
        /// <summary>
        /// Spin speed fed to m_RotateAni. It is 0.1 after bind, is set from the count in
        /// UpdateCount, and grows by 0.25 each frame while m_Running is true.
        /// </summary>
        private float m_Speed;
        /// <summary>
        /// Set only by PlayFanAni and cleared in OnBind; Update speeds up the spin only while it is
        /// true.
        /// </summary>
        private bool m_Running;
        /// <summary>
        /// 总捕捉数量
        /// </summary>
        private float m_CatchCapacity;
        /// <summary>
        /// 风扇飞出云彩的特效
        /// </summary>
        private ParticleSystem m_FlyEx;
        /// <summary>
        /// 出现的物品
        /// </summary>
        public Transform InnerContainer;
        private bool m_ResetMainPos;

        /// <summary>
        /// Every path must exist under container or transform. Find returns null for a missing
        /// child, and the chained GetComponent or gameObject access then throws.
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_MainContainer = container.Find("Main").gameObject;
            m_Ani = container.Find("Main").GetComponent<Animator>();
            m_RotateAni = container.Find("Main/FengShan/Comp").GetComponent<Animator>();

            m_RealRender = container.Find("Cloud/Render").GetComponent<Image>();
            m_CloudTransform = container.Find("Cloud");

            m_Wing = container.Find("Main/FengShan/Comp/Chi").GetComponent<Image>();
            m_Wing2 = container.Find("Main/FengShan/Comp/Chi01").GetComponent<Image>();
            m_Wing3 = container.Find("Main/FengShan/Comp/Chi02").GetComponent<Image>();
            m_BottomBg = container.Find("Main/FengShan/gai").GetComponent<Image>();
            m_Count1 = container.Find("Main/FengShan/gai/Count").GetComponent<Image>();
            m_Count2 = container.Find("Main/FengShan/gai/Count2").GetComponent<Image>();

            // Looked up on this entity's own transform rather than on container; PlayCloudFly
            // reveals its first child.
            InnerContainer = transform.Find("Inner").transform;
            m_FlyEx = container.Find("FlyEx").GetComponent<ParticleSystem>();
        }

        /// <summary>
        /// Undoes everything the fly sequence and earlier calls change: cloud alpha, cloud and
        /// render positions, the visible fly effect, the spin speed and the running flag.
        /// </summary>
        public override void OnBind()
        {
            base.OnBind();

            // The as cast gives null when the bound item is not a WallItem, and the capacity read
            // below would then throw.
            m_SelfItem = item as WallItem;
            m_ResetMainPos = false;
            // A 50/50 choice between the two cloud sprites.
            float ratio = UnityEngine.Random.Range(0f, 1f);
            UITool.ChangeImage(m_RealRender, ratio >= 0.5f ? "yun" : "yun_0");
            m_RealRender.color = Color.white;
            m_RealRender.transform.localPosition = Vector2.zero;
            m_CloudTransform.localPosition = Vector2.zero;
            m_FlyEx.gameObject.SetActive(false);
            m_Speed = 0.1f;
            m_RotateAni.speed = m_Speed;
            m_Running = false;
            // The capacity taken at bind time is the denominator of the speed lerp in UpdateCount.
            m_CatchCapacity = m_SelfItem._capacity;

            // Makes Update run each frame; OnRemove undoes it with RemoveFromUpdateList.
            AddToUpdateList();
        }

        public void OnUpdateItem()
        {
            // Only the master item shows the fan; every other cell hides Main.
            if (m_SelfItem.IsMasterItem)
            {
                // A master at position (0,0) is centred when it has an odd number of children and
                // shifted by (40,40) when the number is even. For example, 3 children give (0,0)
                // and 4 children give (40,40). Any other position is scaled by 40 per unit, so pos
                // (2,-1) gives (80,-40).
                if (m_SelfItem.posX == 0 && m_SelfItem.posY == 0)
                {
                    if (m_SelfItem._children.Count % 2 == 1)
                    {
                        m_MainContainer.transform.localPosition = Vector2.zero;
                    }
                    else
                    {
                        m_MainContainer.transform.localPosition = new Vector2(40f, 40f);
                    }
                }
                else
                {
                    m_MainContainer.transform.localPosition = new Vector2(40 * m_SelfItem.posX, 40 * m_SelfItem.posY);
                }

                m_MainContainer.SetActive(true);
                // If ColorMatchType is none of the six cases, pngName stays null. The
                // concatenation below then yields just "_01" for the blades.
                string pngName = null;
                switch (m_SelfItem.ColorMatchType)
                {
                    case MatchType.Red:
                        pngName = "fengshan_red";
                        break;
                    case MatchType.Green:
                        pngName = "fengshan_green";
                        break;
                    case MatchType.Blue:
                        pngName = "fengshan_blue";
                        break;
                    case MatchType.Yellow:
                        pngName = "fengshan_yellow";
                        break;
                    case MatchType.Orange:
                        pngName = "fengshan_orange";
                        break;
                    case MatchType.Purple:
                        pngName = "fengshan_purple";
                        break;
                }
                // Right after bind, count equals m_CatchCapacity, so the lerp factor is 1 and the
                // speed becomes 0.1. The fan sound also plays.
                UpdateCount(m_SelfItem._capacity);
                UITool.ChangeImage(m_BottomBg, pngName);
                // Blade sprites are the base sprite name plus a suffix, for example fengshan_red
                // becomes fengshan_red_01.
                pngName += "_01";
                UITool.ChangeImage(m_Wing, pngName);
                UITool.ChangeImage(m_Wing2, pngName);
                UITool.ChangeImage(m_Wing3, pngName);
            }
            else
            {
                m_MainContainer.SetActive(false);
            }
        }

        public void SetMainPos(int x, int y)
        {
        }

        /// <summary>
        /// Triggers the Main animator and shows the fly effect. Setting m_Running makes Update
        /// raise the spin speed from the next frame on.
        /// </summary>
        public void PlayFanAni()
        {
            m_FlyEx.gameObject.SetActive(true);
            m_Ani.SetTrigger("Play");
            m_Running = true;
        }

        /// <summary>
        /// Builds the cloud fly-away but leaves it paused until PlayCloudFly. The cell's offset
        /// from the master's centre sets the direction on each axis: a positive offset moves it
        /// 0.2–0.85 along x or 0.5–2 along y, a negative offset moves it back by the same range,
        /// and zero keeps the axis still. For example, cell (3,1) with centre (2,1) moves right
        /// only.
        /// </summary>
        public void MakeSequence()
        {
            m_Sq = DOTween.Sequence().Pause();
            float x = m_SelfItem.curCell.X - m_SelfItem.MasterItem.WallCenterX;
            float y = m_SelfItem.curCell.Y - m_SelfItem.MasterItem.WallCenterY;
            float targetX = 0f;
            float targetY = 0f;
            targetX = transform.position.x;
            targetY = transform.position.y;
            if (x > 0)
            {
                targetX += UnityEngine.Random.Range(0.2f, 0.85f);
            }
            else if (x < 0)
            {
                targetX -= UnityEngine.Random.Range(0.2f, 0.85f);
            }

            if (y > 0)
            {
                targetY += UnityEngine.Random.Range(0.5f, 2f);
            }
            else if (y < 0)
            {
                targetY -= UnityEngine.Random.Range(0.5f, 2f);
            }
            
            // The target z is fixed at 5 whatever the item's own z is.
            Vector3 target = new Vector3(targetX, targetY, 5f);
            // Both tweens are inserted at time 0 so they run together. The fade ends after 0.5 s
            // and the move lasts 1 s.
            m_Sq.Insert(0, m_RealRender.DOFade(0f, 0.5f).SetEase(Ease.InQuint));
            m_Sq.Insert(0, m_CloudTransform.transform.DOMove(target, 1f, false));
        }

        /// <summary>
        /// Needs MakeSequence to have run first, otherwise m_Sq is null. Only the first child of
        /// InnerContainer is switched on, and only if there is one.
        /// </summary>
        public void PlayCloudFly()
        {
            if (InnerContainer.childCount > 0)
            {
                InnerContainer.gameObject.SetActive(true);
                InnerContainer.GetChild(0).gameObject.SetActive(true);
            }
            m_RotateAni.enabled = true;
            // Restart plays the sequence from the start including its delay, even if it has played
            // before.
            m_Sq.Restart(true);
        }

        /// <summary>
        /// 更新计数
        /// </summary>
        /// <param name="count"></param>
        public void UpdateCount(int count)
        {
            // Draws the count as one or two digit sprites. For example, 27 shows f_2 as tens and
            // f_7 as units, while 5 hides the tens image and shows f_5.
            if (count >= 10)
            {
                m_Count2.gameObject.SetActive(true);
                string pngName = "f_" + count / 10;
                UITool.ChangeImage(m_Count2, pngName);
                pngName = "f_" + count % 10;
                UITool.ChangeImage(m_Count1, pngName);
            }
            else
            {
                m_Count2.gameObject.SetActive(false);
                string pngName = "f_" + count;
                UITool.ChangeImage(m_Count1, pngName);
            }
            // The speed falls from 6 at count 0 to 0.1 at full capacity, and Mathf.Lerp clamps the
            // factor to 0–1. For example, capacity 10 and count 5 give a factor of 0.5 and a speed
            // of 3.05.
            m_Speed = Mathf.Lerp(6f, 0.1f, count / m_CatchCapacity);
            m_RotateAni.speed = m_Speed;
            // The fan sound plays on every count update, including the one from OnUpdateItem.
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Cloud_Fan);
        }

        /// <summary>
        /// The increase is per frame rather than per second, so at 60 fps the speed gains 15 every
        /// second.
        /// </summary>
        public override void Update()
        {
            if (m_Running)
            {
                m_Speed += 0.25f;
                m_RotateAni.speed = m_Speed;
            }
        }

        public override void OnRemove()
        {
            // Kills the tween before unregistering and handing off to base removal, so a running
            // sequence stops with the entity.
            if (m_Sq != null)
            {
                m_Sq.Kill();
            }
            RemoveFromUpdateList();
            base.OnRemove();
        }
    }
}
