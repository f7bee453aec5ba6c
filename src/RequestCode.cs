namespace IxroLia
{
    /// <summary>Envelope error codes of STC_Protocol_MSG.ErrorCode (the same numbers as PackagedErrorCode 0-9).</summary>
    public enum RequestCode
    {
        OnSuccess = 0,
        OnServerMaintains = 1,
        OnUnknownUser = 2,
        OnAuthen = 3,
        OnTimeNotSynched = 4,
        OnParsingFail = 5,
        LOCK_NOT_GET = 7,
        DISPATCH_ERROR = 8,
        MSG_SEQ_ERROR = 9,
    }
}
