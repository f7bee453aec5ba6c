namespace IxroLia
{
    /// <summary>
    /// Guild events are reported as numeric strings, 1 to 8 in the order listed; changing a number
    /// changes what earlier reports meant.
    /// </summary>
    public class GuildState
    {
        //string 1 JoinGuild
        //string 2 ClickAskBtn
        //string 3 ClickHelpBtn
        //string 4 ExitGuild
        //string 5 BeKickGuild
        //string 6 SkillUp
        //string 7 GetCurrency
        //string 8 UseCurrency

        public const string JoinGuild = "1";
        public const string ClickAskBtn = "2";
        public const string ClickHelpBtn = "3";
        public const string ExitGuild = "4";
        public const string BeKickGuild = "5";
        public const string SkillUp = "6";
        public const string GetCurrency = "7";
        public const string UseCurrency = "8";
    }
}
