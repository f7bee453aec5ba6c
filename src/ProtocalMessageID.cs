namespace IxroLia
{
    /// <summary>Guild socket listener keys for the join and leave answers.</summary>
    public enum ProtocalMessageID
    {
        RETURN_JOIN_GUILD_CONTENT = (int)P.Id.StcJoinUnion,
        RETURN_LEAVE_GUILD_CONTENT = (int)P.Id.StcLeaveUnion,
    }
}
