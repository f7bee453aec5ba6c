
/*
 * Extension methods that turn BestHTTP request states and integer server result codes into
 * BackReason values. Each method maps case by case. Any state or code not listed falls through to
 * a catch-all: OnWebNone for HTTP states and OnUnknow for integers.
 */
namespace IxroLia
{
	public static class ResultCodesExtension
	{
		
		public static BackReason AsReplyReason(this BestHTTP.HTTPRequestStates code){
	        switch(code){
	        case BestHTTP.HTTPRequestStates.Initial:
				return BackReason.OnWebInit;
	        case BestHTTP.HTTPRequestStates.Queued:
				return BackReason.OnWebQueue;
	        case BestHTTP.HTTPRequestStates.Processing:
				return BackReason.OnWebProcess;
	        case BestHTTP.HTTPRequestStates.Finished:
				return BackReason.OnWebFinish;
	        case BestHTTP.HTTPRequestStates.Error:
				return BackReason.OnWebError;
	        case BestHTTP.HTTPRequestStates.Aborted:
				return BackReason.OnWebAborted;
	        // ConnectionTimedOut gets its own value, OnWebConnect, separate from the TimedOut
	        // mapping below.
	        case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
				return BackReason.OnWebConnect;
	        case BestHTTP.HTTPRequestStates.TimedOut:
				return BackReason.OnWebTimedOut;
	        }
			return BackReason.OnWebNone;
	    }
		
		/// <summary>
		/// Example: (int)RequestCode.OnAuthen.AsReplyReason() gives OnBadToken, and an integer
		/// matching none of the listed RequestCode values gives OnUnknow.
		/// </summary>
		public static BackReason AsReplyReason(this int code){
	        switch(code){
			case (int)RequestCode.OnSuccess:
				return BackReason.OnSuccess;
			case (int)RequestCode.OnAuthen:
				return BackReason.OnBadToken;
			case (int)RequestCode.OnUnknownUser:
				return BackReason.OnNoPerson;
	        case (int)RequestCode.LOCK_NOT_GET:
							return BackReason.LOCK_NOT_GET;
	        case (int)RequestCode.MSG_SEQ_ERROR:
							return BackReason.MSG_SEQ_ERROR;
	        case (int)RequestCode.DISPATCH_ERROR:
							return BackReason.DISPATCH_ERROR;
			case (int)RequestCode.OnParsingFail:
				return BackReason.OnParseProtocol;
			case (int)RequestCode.OnServerMaintains:
				return BackReason.OnMaintaining;
			case (int)RequestCode.OnTimeNotSynched:
				return BackReason.OnSync;
	        }
			return BackReason.OnUnknow;
	    }

    }
}
