/*
 * Reads a boss config record as fixed field positions 0 to 9 and copies the values into a
 * BossInfo. ToBossData calls every BossInfo setter, and the cooldown, stun count, skill-count and
 * max-hp setters also reset their matching current counters, so running it restarts the boss
 * state. Each getter is an extension on XData that reads one field by index.
 */
namespace IxroLia
{
    public static class BossBuildHelper
    {
        const int Boss_Id_Index = 0;
        const int Boss_Hp_Index = 1;
        const int Boss_Skill_Index = 2;
        const int Boss_SkillCD_Index = 3;
        const int Boss_StunHp_Index = 4;
        const int Boss_StunCount_Index = 5;
        const int Boss_ItemCount_Index = 6;
        const int Boss_MaxSkill_Index = 7;
        const int Boss_Prepare_Index = 8;
        const int Boss_SkillType_Index = 9;

        public static void ToBossData(this XData bData, BossInfo bossInfo)
        {
            bossInfo.SetId(GetBossId(bData));
            bossInfo.SetMaxHp(GetBossHp(bData));
            bossInfo.SetSkillItem(GetBossSkillItem(bData));

            bossInfo.SetSkillCD(GetBossSkillCD(bData));
            bossInfo.SetStunHp(GetBossStunHp(bData));
            bossInfo.SetStunCount(GetBossStunCount(bData));
            bossInfo.SetItemCount(GetBossItemCount(bData));
            bossInfo.SetSkillUseCount(GetBossMaxSkillCount(bData));
            bossInfo.SetPrepareStep(GetBossPrepareCount(bData));
            bossInfo.SetSkillType(GetBossSkillType(bData));
        }

        public static int GetBossId(this XData bData)
        {
            return bData.GetInt(Boss_Id_Index);
        }

        public static int GetBossHp(this XData bData)
        {
            return bData.GetInt(Boss_Hp_Index);
        }

        /// <summary>
        /// The skill field at index 2 is a nested record rather than an int.
        /// </summary>
        public static XData GetBossSillXData(this XData bData)
        {
            return bData.GetXData(Boss_Skill_Index);
        }

        /// <summary>
        /// Returns null when the record has no skill field; otherwise returns an ItemData taken
        /// from the factory and filled from that nested record.
        /// </summary>
        public static ItemData GetBossSkillItem(this XData bData)
        {
            var skillItemXData = bData.GetBossSillXData();
            if (skillItemXData == null) return null;

            ItemData itemData = ItemDataFactory.GetItemData();
            skillItemXData.ToItemData(itemData);
            return itemData;
        }

        public static int GetBossSkillCD(this XData bData)
        {
            return bData.GetInt(Boss_SkillCD_Index);
        }

        public static int GetBossStunHp(this XData bData)
        {
            return bData.GetInt(Boss_StunHp_Index);
        }

        public static int GetBossStunCount(this XData bData)
        {
            return bData.GetInt(Boss_StunCount_Index);
        }

        public static int GetBossItemCount(this XData bData)
        {
            return bData.GetInt(Boss_ItemCount_Index);
        }

        public static int GetBossMaxSkillCount(this XData bData)
        {
            return bData.GetInt(Boss_MaxSkill_Index);
        }

        public static int GetBossPrepareCount(this XData bData)
        {
            return bData.GetInt(Boss_Prepare_Index);
        }

        /// <summary>
        /// Returned as a raw int; BossInfo.SetSkillType casts it to SkillType.
        /// </summary>
        public static int GetBossSkillType(this XData bData)
        {
            return bData.GetInt(Boss_SkillType_Index);
        }
    }
}
