/*
 * Base request and response types for protocol messages. A subclass builds its outgoing message
 * with CreateGenericMessage and implements BuildResponse to set Reply. Reply is filled by
 * PopulateReplyFromGenericMessage when data arrives, or by OnFailure on a local error. OnSuccess
 * then dispatches to the reply's HandleSuccess or HandleFailure according to its reason. Virtual
 * flags let a subclass tune batching, priority, resending and waiting UI, and ProtocolResponse
 * derives success from the reason and offers protobuf parsing.
 */
using System;
using GEngine.Message;
using Google.Protobuf;

namespace IxroLia
{
    /// <summary>
    /// 游戏内通用协议请求，逻辑简单，没有Response处理，适合推送,适合只用协议类型类型名
    /// </summary>
    public abstract class ProtocolRequest
    {

        /// <summary>
        /// Null until BuildResponse has run; OnSuccess does nothing while it is null.
        /// </summary>
        protected ProtocolResponse Reply;
        public BaseMessage baseMessage;


        protected abstract P.Id STC_Protocol_Id();//服务器返回协议id

        protected abstract Type STC_Protocol_Type();//服务器返回协议类型

        protected abstract void BuildResponse(ByteString data, BackReason reason);

        protected ProtocolRequest()
        {
        }

        /// <summary>
        /// 处理请求成功
        /// </summary>
        public void OnSuccess()
        {
            if (Reply == null)
            {
                return;
            }
            if (Reply.IsSuccessfull)
            {
                Reply.HandleSuccess();
            }
            else
            {
                Reply.HandleFailure(Reply.replyReason);
            }
        }

        /// <summary>
        /// 请求失败处理
        /// </summary>
        /// <param name="isThereAChanceServerRecievedTheRequest">请求超时。true 网络断开 服务器收到请求 false 根本就没连上网</param>
        public void OnFailure(bool isThereAChanceServerRecievedTheRequest, BackReason reason)
        {
            // With no reply yet, one is built from the failure reason alone, so the failure still
            // reaches a response object.
            if (Reply == null)
            {
                //不是服务器协议，而是本地错误反馈请求  比如 请求超时
                BuildReply(reason, isThereAChanceServerRecievedTheRequest);
            }
            Reply.HandleFailure(reason);
        }
        /// <summary>
        /// 服务器协议，回复请求的时候才会调用
        /// 构建Reply
        /// GenericMessage----->Reply.Content
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="isThereAChanceServerRecievedTheRequest"></param>
        public void BuildReply(BackReason reason, bool isThereAChanceServerRecievedTheRequest)
        {
            // Builds the reply with no payload, so a subclass's BuildResponse must accept null
            // data on failure.
            BuildResponse(null, reason);
        }
        /// <summary>
        /// 构建请求，给与子类使用
        /// </summary>
        /// <param name="msgId">消息Id</param>
        protected void CreateGenericMessage(P.Id msgId)
        {
            // Stores the new outgoing message in the public baseMessage field.
            baseMessage = MessageDataFactory.CreateCSMessage((int)msgId, 3);
        }

        public void PopulateReplyFromGenericMessage(ByteString byteString, BackReason reason)
        {
            Type datatype = STC_Protocol_Type();
            // The subclass decides how to parse byteString for the given reason.
            BuildResponse(byteString, reason);
        }
        /// <summary>
        /// 是否打包在10004里面一起发送
        /// </summary>
        /// <returns></returns>
        public virtual bool IsValid()
        {
            return true;
        }
        /// <summary>
        /// 优先级，优先级越小，越优先发。只影响10004协议的发送顺序
        /// 越小越优先
        /// </summary>
        /// <returns></returns>
        public virtual int Priority()
        {
            return 10;
        }

        /// <summary>
        /// 没有网络的时候是否需要显示请求失败
        /// </summary>
        /// <returns></returns>
        public virtual bool ShowNetBadPanel()
        {
            return false;
        }
        /// <summary>
        /// 需要的情况下立即重发
        /// </summary>
        /// <returns></returns>
        public virtual bool NeedReSend()
        {
            return true;
        }
        public virtual bool ShowWaiting()
        {
            return false;
        }
        public virtual bool NoMerge()
        {
            return false;
        }
    }
    /// <summary>
    /// 通用协议只需要IsSuccessfull ，replyReason即可ProtocolResponse
    /// </summary>
    public class ProtocolResponse
    {
        public readonly bool IsSuccessfull;
        public readonly BackReason replyReason;
        private readonly ProtocolRequest _owner;

        public ProtocolResponse(ProtocolRequest owner, BackReason replyReason)
        {
            // Only BackReason.OnSuccess counts as success; every other reason is a failure.
            IsSuccessfull = replyReason == BackReason.OnSuccess;
            this.replyReason = replyReason;
            this._owner = owner;
        }

        /// <summary>
        /// Copies the bytes through a memory stream into a new array and parses them with a parser
        /// that creates T by reflection, so T needs a public parameterless constructor. Any
        /// exception, including one from a null stcdata, returns default(T), which is null for
        /// message classes.
        /// </summary>
        public T DeserializeData<T>(ByteString stcdata) where T : IMessage
        {
            try
            {
                var buf = stcdata.ToByteArray();
                int len = buf.Length;
                var ms = new System.IO.MemoryStream();
                ms.Write(buf, 0, len);
                ms.Position = 0;
                var parser = new MessageParser<T>(() => (T)Activator.CreateInstance(typeof(T)));
                var arr = new byte[len];
                ms.Read(arr, 0, len);
                var position = (int)ms.Position;
                var ache = parser.ParseFrom(arr);
                return ache;
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// 此函数被调用，可以重写此函数进行相应的处理
        /// </summary>
        public virtual void HandleSuccess()
        {
        }

        /// <summary>
        /// 此函数被调用，表明请求服务器返回错误信息
        /// 超时或者断网都算是连不上服务器的情况：MSGFAILTIMEOUT,MSGFAILNONET
        /// </summary>
        /// <param name="reason">失败的原因</param>
        public virtual void HandleFailure(BackReason reason)
        {
        }
    }
}
