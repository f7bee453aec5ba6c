/*
 * Response for an ad reward request: the constructor decodes the reply only when the base reports
 * success, and HandleSuccess forwards that decoded message to the stored callback if one was
 * given.
 */
using System;
using Google.Protobuf;
using POthers;

namespace IxroLia
{
	public class ADRewardGetResponse : ProtocolResponse
	{

		private Action<STC_Ad_Reward_MSG> callback;
		private STC_Ad_Reward_MSG replyMsg; 

		public ADRewardGetResponse(Action<STC_Ad_Reward_MSG> callback, ADRewardGetRequest owner, ByteString initReply, BackReason reason) : base (owner, reason)
		{ 
			this.callback = callback; 
			if(!IsSuccessfull)
				return;
			replyMsg = DeserializeData<STC_Ad_Reward_MSG>(initReply);
		}

		public override void HandleSuccess()
		{
			
			if(callback != null)
				callback(replyMsg);  

		}

		public override void HandleFailure(BackReason reason)
		{ 
			base.HandleFailure(reason); 
		} 
	}
}
