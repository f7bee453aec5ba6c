/*
 * Holds a boss's hp, stun and skill counters, advanced by move and damage events and queried to
 * decide on prepare, skill, stun and death.
 */
namespace IxroLia
{
    public class BossInfo//存储boss数据
    {

        int m_stunHp; //触发眩晕状态的血
        int m_stunCount; //受击晕眩持续行动步数
        /// <summary>
        /// Moves of stun still remaining, counted down by OnMove.
        /// </summary>
        int m_curStunCount;
        /// <summary>
        /// Moves since the last cooldown reset, counted up by OnMove.
        /// </summary>
        int m_curCD;
        int m_skillCD; //boss下一次发放道具的冷却计数器
        int m_prepareStep;//boss下一次发放摸头动作的冷却计数器
        int m_curSkillCount;//最近使用的道具计数器；
        int m_maxUseSkilCount;//血量归0之前boss使用技能的最大个数
        ItemData m_ItemData;
        int m_ItemCount;//发射道具的个数

        /// <summary>
        /// Hp baseline for the stun check, moved to the current hp by SetStun.
        /// </summary>
        int m_lastHp;
        int m_curHp;
        int m_maxHp;//boss血量
        int m_Id;

        SkillType m_skillType;

        public BossInfo()
        {
        }

        public void Build(XData data)
        {
            data.ToBossData(this);
        }

        public void SetId(int id)
        {
            m_Id = id;
        }

        public void SetMaxHp(int hp)
        {
            m_lastHp = m_curHp = m_maxHp = hp;
        }

        #region skill Item
        public void SetSkillUseCount(int count)
        {
            m_curSkillCount = 0;
            m_maxUseSkilCount = count;
        }

        public void SetItemCount(int count)
        {
            m_ItemCount = count;
        }

        public void SetSkillItem(ItemData item)
        {
            m_ItemData = item;
        }
        #endregion

        public void SetSkillCD(int cd)
        {
            m_curCD = 0;
            m_skillCD = cd;
        }

        public void SetStunCount(int count)
        {
            m_curStunCount = 0;
            m_stunCount = count;
        }

        public void SetStunHp(int hp)
        {
            m_stunHp = hp;
        }

        public void SetPrepareStep(int step)
        {
            m_prepareStep = step;
        }

        /// <summary>
        /// Hp is clamped at 0, so overkill damage still leaves IsBossDie true.
        /// </summary>
        public void ReduceHp(int hp)
        {
            m_curHp -= hp;
            if (m_curHp < 0)
            {
                m_curHp = 0;
            }
        }

        public void SetSkillType(int skillType)
        {
            m_skillType = (SkillType)skillType;
        }

        public bool IsBossDie()
        {
            return m_curHp <= 0;
        }

        /// <summary>
        /// With a stun hp of 30, a baseline of 100 and a current hp of 65, the drop of 35 reaches
        /// the threshold and returns true.
        /// </summary>
        public bool CanBossStun()
        {
            return (m_lastHp - m_curHp) >= m_stunHp;
        }

        public void SetStun()
        {
            m_lastHp = m_curHp;
        }

        public void EnterStun()
        {
            //boss眩晕 进入moveStep的倒计时
            m_curStunCount = m_stunCount;
        }

        public bool CanBossUseSkill()
        {
            // A maximum of 0 means no limit on skill uses.
            if (m_curSkillCount >= m_maxUseSkilCount && m_maxUseSkilCount != 0)
            {
                return false;
            }
            if (m_curCD < m_skillCD)
            {
                return false;
            }
            return true;
        }

        public void OnSKillUse()
        {
            m_curSkillCount++;
        }

        public void OnMove()
        {
            m_curCD++;
            if (m_curStunCount > 0)
            {
                m_curStunCount--;
            }
        }

        public int GetBossID()
        {
            return m_Id;
        }

        public int GetCurHp()
        {
            return m_curHp;
        }

        /// <summary>
        /// Uses float division, so a max hp of 0 gives NaN or infinity rather than an exception.
        /// </summary>
        public float GetHpPre()
        {
            return m_curHp * 1f / m_maxHp;
        }

        public int GetItemCount()
        {
            return m_ItemCount;
        }

        public ItemData GetItemData()
        {
            return m_ItemData;
        }

        public bool CanRevetFromStun()
        {
            return m_curStunCount <= 0;
        }

        /// <summary>
        /// An exact match, so it is true on only one move per cooldown cycle; with a skill cooldown
        /// of 5 and a prepare step of 2, that is when the cooldown count reaches 3.
        /// </summary>
        public bool CanPrepare()
        {
            return m_skillCD - m_curCD == m_prepareStep;
        }

        public void ResetCD()
        {
            m_curCD = 0;
        }

        public SkillType GetSkillType()
        {
            return m_skillType;
        }
    }

}
