/*
 * Drives the boss's 3D model animation, its sounds and its health bar UI. The boss prefab loads
 * asynchronously and is parented under a character base object. SetCharacterBase and the load
 * callback may finish in either order, and both call TryAddBossMode, so whichever comes second
 * does the attaching. SetBossUIBase must run before OnBossEnter, which also needs the model
 * attached because it reads a bar anchor found inside the prefab. The game-state methods set
 * animator parameters through hashed IDs, and RefreshHP copies health from BossInfo to the bar and
 * plays the hurt reaction.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class BossView
    {
        /// <summary>
        /// Parameter hashes are computed once per instance so animator calls skip string lookups.
        /// HurtState below is a state name compared against the current state, not a parameter.
        /// </summary>
        private readonly int HurtTrigger = Animator.StringToHash("hurt");
        private readonly int DieTrigger = Animator.StringToHash("die");
        private readonly int PrepareBool = Animator.StringToHash("prepare");
        private readonly int DizzyBool = Animator.StringToHash("dizzy");
        private readonly int AttackTrigger = Animator.StringToHash("attack");
        private readonly int breakTrigger = Animator.StringToHash("break");
        private readonly int HurtState = Animator.StringToHash("Hurt");
        
        
        private GameObject m_CharacterBase = null;
        private GameObject m_loadedBoss = null;
        private Transform m_BarInMode = null;
        private Animator bossAnim;
        /// <summary>
        /// This is true between OnUseSkill and OnExitSkill. While it is set, RefreshHP skips the
        /// hurt sound and trigger so they do not interrupt the attack.
        /// </summary>
        private bool usingSkill = false;

        
        private Transform m_bossUIBase = null;
        /// <summary>
        /// m_fallPos is the local position the health bar starts from when it animates in, and
        /// m_baseBarPos is where it settles.
        /// </summary>
        private Vector3 m_fallPos;
        private Vector3 m_baseBarPos;
        private Image m_bossBar;
        private Image m_icon = null;
        private Text m_bossHpTxt;
        private BossInfo m_bossInfo;

        /// <summary>
        /// OnDie picks one of these at random on each death.
        /// </summary>
        private static readonly SoundType[] _bossdiesounds =
        {
            SoundType.Game_Boss_Die01,
            SoundType.Game_Boss_Die02,
            SoundType.Game_Boss_Die03,
        };

        public BossView()
        {
        }

        public void SetCharacterBase(GameObject baseObj)
        {
            m_CharacterBase = baseObj;
            TryAddBossMode();
        }

        public void LoadBossMode(int id)
        {
            // The id argument is not used, so the same prefab name is loaded for any id.
            string modeName = "BossItem.prefab";
            AssetBundleManager.GetInstance().LoadAssetAsyncByName(modeName, OnBossModeLoaded);
        }

        public void BindBossInfo(BossInfo info)
        {
            m_bossInfo = info;
        }

        public void SetSpeed(float speed)
        {
            
        }

        private void OnBossModeLoaded(AssetBundleData data)
        {
            // The instance stays inactive until it is attached. If the base is not set yet, it
            // waits in m_loadedBoss until SetCharacterBase calls TryAddBossMode.
            GameObject model = data.GetAsset<GameObject>();
            if(model != null)
            {
                m_loadedBoss = GameObject.Instantiate(model);
                m_loadedBoss.SetActive(false);
            }

            if(m_CharacterBase == null)
            {
                return;
            }
            TryAddBossMode();
        }

        private void TryAddBossMode()
        {
            if(m_loadedBoss != null)
            {
                AddBossMode(m_loadedBoss);
                // The bar anchor is looked up inside the prefab hierarchy. OnBossEnter needs it.
                m_BarInMode = m_loadedBoss.transform.Find("boss_skin/Platform/BarPos");
                // Cleared after use, so later calls do nothing until another model loads.
                m_loadedBoss = null;
            }
        }

        private void AddBossMode(GameObject mode)
        {
            if(m_CharacterBase != null)
            {
                Transform tranCharacterBase = m_CharacterBase.transform;
                // Only the base's first child is destroyed, and immediately rather than at end of
                // frame, before the new model is parented.
                if(tranCharacterBase.childCount > 0)
                {
                    Transform child = tranCharacterBase.GetChild(0);
                    if(child != null)
                    {
                        GameObject.DestroyImmediate(child.gameObject);
                    }
                }
                mode.transform.SetParent(m_CharacterBase.transform);
                GameTools.Init(mode.transform);
                // Every animator method below depends on this assignment, so none of them works
                // until a model has been attached.
                bossAnim = mode.GetComponentInChildren<Animator>();
                mode.SetActive(true);
            }
        }

        public void SetBossUIBase(GameObject baseUIObj)
        {
            m_bossUIBase = baseUIObj.transform;
            // fallPos is found as a sibling under the UI base's parent, not as a child of the bar.
            m_fallPos = m_bossUIBase.parent.Find("fallPos").transform.localPosition;
            m_baseBarPos = m_bossUIBase.localPosition;
            m_bossBar = m_bossUIBase.Find("bar").GetComponent<Image>();
            m_bossHpTxt = m_bossUIBase.Find("hpNum").GetComponent<Text>();
            m_icon = m_bossUIBase.Find("icon").GetComponent<Image>();
            m_icon.SetNativeSize();
            // The bar stays hidden until OnBossEnter.
            m_bossUIBase.gameObject.SetActive(false);
        }

        public void OnBossEnter()
        {
            m_bossHpTxt.text = StrTools.GetNumStr(m_bossInfo.GetCurHp());
            m_bossUIBase.gameObject.SetActive(true);

            // Moving the bar in world space onto the model's anchor gives its local target. The
            // original z is kept, the target is lowered 5 units, and the bar then snaps to fallPos
            // and tweens to the target over 0.5 seconds.
            Vector3 bossUITopPos = m_bossUIBase.localPosition;
            m_bossUIBase.position = m_BarInMode.position;
            m_baseBarPos = m_bossUIBase.localPosition;
            m_baseBarPos.z = bossUITopPos.z;
            m_baseBarPos.y -= 5;
            m_bossUIBase.localPosition = m_fallPos;
            m_bossUIBase.DOLocalMove(m_baseBarPos, 0.5f).SetEase(Ease.OutSine);
        }

        public void OnBossPrepare()
        {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Boss_Prepare, PlayMode.Effect);
            bossAnim.SetBool(PrepareBool, true);
        }

        public void OnExitPrepare()
        {
            bossAnim.SetBool(PrepareBool, false);
        }

        public void OnDissy()
        {
            // Entering dizzy also cancels prepare.
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Boss_Dissy, PlayMode.Effect);
            bossAnim.SetBool(PrepareBool, false);
            bossAnim.SetBool(DizzyBool, true);
        }

        public void OnEixtDissy()
        {
            bossAnim.SetBool(PrepareBool, false);
            bossAnim.SetBool(DizzyBool, false);
        }

        public void OnBossIdle()
        {
            
        }

        public void OnUseSkill()
        {
            usingSkill = true;
            // Layer 1 is silenced so only the attack on the base layer plays. OnExitSkill restores
            // the weight to 1.
            bossAnim.SetLayerWeight(1, 0);
            bossAnim.SetTrigger(AttackTrigger);
            bossAnim.SetBool(PrepareBool, false);
        }
        
        /// <summary>
        /// This undoes StopSkill, which freezes the whole animator (all layers) by setting its
        /// speed to 0.
        /// </summary>
        public void ResetSkill()
        {
            bossAnim.speed = 1;
        }

        public void StopSkill()
        {
            bossAnim.speed = 0;
        }

        public void OnExitSkill()
        {
            usingSkill = false;
            bossAnim.SetLayerWeight(1,1);
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Boss_Idel, PlayMode.Effect);
        }

        public void OnDie()
        {
            // Death silences layer 1 and clears prepare and dizzy before firing the die trigger.
            bossAnim.SetLayerWeight(1, 0);
            bossAnim.SetBool(PrepareBool, false);
            bossAnim.SetBool(DizzyBool, false);
            bossAnim.SetTrigger(DieTrigger);
            // Unity's integer Random.Range excludes the maximum, so the index is 0, 1 or 2.
            SoundManager.Instance.PlayAudioAccos(_bossdiesounds[Random.Range(0, _bossdiesounds.Length)], PlayMode.Effect);
        }

        private void TryBreakHurt()
        {
            // The break trigger fires only while the base layer is currently in the Hurt state.
            if(bossAnim.GetCurrentAnimatorStateInfo(0).shortNameHash == HurtState)
            {
                bossAnim.SetTrigger(breakTrigger);
            }
        }
        
        public void RefreshHP(bool forInit=false)
        {
            // Returns quietly until SetBossUIBase has cached the UI references.
            if(m_bossHpTxt == null)
            {
                return;
            }
            m_bossHpTxt.text = StrTools.GetNumStr(m_bossInfo.GetCurHp());
            // Unity clamps fillAmount to the 0 to 1 range.
            m_bossBar.fillAmount = m_bossInfo.GetHpPre();
            // With forInit set, only the text and bar update, with no sound and no animation.
            if(!forInit)
            {
                if(bossAnim != null && m_bossInfo.GetCurHp() > 0)  // boss 死亡时, hurt和die动画重叠
                {
                    if (usingSkill == false)
                    {
                        SoundManager.Instance.PlayAudioAccos(SoundType.Game_Boss_Injure, PlayMode.Effect);
                        bossAnim.SetTrigger(HurtTrigger);
                    }
                }
            }
        }

        public void Hiden()
        {
            m_bossUIBase.gameObject.SetActive(false);
        }
    }
}
