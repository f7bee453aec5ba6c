/*
 * Sends guild activity events to the SDK logger, each tagged with the player's guild id and a
 * fixed action code string. Every method reads GuildManager.Instance.MyGuildData at the moment it
 * is called, so the logged id is whatever that data holds then. The third argument carries extra
 * detail, and most events leave it empty.
 */
using UnityEngine;

namespace IxroLia
{
    public static class GuildLogUtil
    {
        public static void LogBeKick()
        {
            var data = GuildManager.Instance.MyGuildData;
            SDKLogUtil.getInstance().LogGuildInfo(data.id.ToString(), "5", "");
        }

        public static void LogExit()
        {
            var data = GuildManager.Instance.MyGuildData;
            SDKLogUtil.getInstance().LogGuildInfo(data.id.ToString(), "4", "");
        }

        public static void LogJoin()
        {
            var data = GuildManager.Instance.MyGuildData;
            SDKLogUtil.getInstance().LogGuildInfo(data.id.ToString(), "1", "");
        }

        public static void LogCreate()
        {
            var data = GuildManager.Instance.MyGuildData;
            SDKLogUtil.getInstance().LogGuildInfo(data.id.ToString(), "1", "");
        }

        public static void LogHelp()
        {
            var data = GuildManager.Instance.MyGuildData;
            SDKLogUtil.getInstance().LogGuildInfo(data.id.ToString(), "3", "");
        }

        public static void LogAskHelp()
        {
            var data = GuildManager.Instance.MyGuildData;
            SDKLogUtil.getInstance().LogGuildInfo(data.id.ToString(), "2", "");
        }

        public static void LogSkillup(int id)
        {
            var data = GuildManager.Instance.MyGuildData;
            // The detail field carries the skill id as text.
            SDKLogUtil.getInstance().LogGuildInfo(data.id.ToString(), "6", id.ToString());
        }

        public static void LogUseCurrency(int costId, long costNum)
        {
            var data = GuildManager.Instance.MyGuildData;
            // The cost id and amount are joined into one detail string; for example, cost 3 and
            // amount 200 give "3 | 200".
            SDKLogUtil.getInstance().LogGuildInfo(data.id.ToString(), "8", (costId.ToString() + " | " + costNum.ToString()));
        }

        public static void LogGetCurrency(int count)
        {
            var data = GuildManager.Instance.MyGuildData;
            // The detail field carries the amount gained as text.
            SDKLogUtil.getInstance().LogGuildInfo(data.id.ToString(), "7", count.ToString());
        }
    }
}
