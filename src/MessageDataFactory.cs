using System.IO;
using GEngine.Net;
using Google.Protobuf;
using UnityEngine;

namespace GEngine.Message
{
    /// <summary>Builds messages by id from the types registered in NetworkSystem (Support.RegMsg/RegStcMsg).</summary>
    public static class MessageDataFactory
    {
        /// <summary>
        /// An outgoing message whose MessageData is a new, empty instance of the type registered
        /// for the id. msgType is the message kind; every request passes 3 and nothing reads it.
        /// </summary>
        public static BaseMessage CreateCSMessage(int messageId, int msgType)
        {
            IMessage data = NetworkSystem.Instance.CreateClientMessage(messageId);
            if (data == null)
            {
                Debug.LogError("CreateCSMessage: no client message registered for id " + messageId);
            }
            return new BaseMessage { MessageId = messageId, CommandId = (short)messageId, MessageData = data };
        }

        /// <summary>An incoming message shell for the id; MessageData is filled by DeserializeMessageData.</summary>
        public static IGameMessage CreateSCMessage(int messageId)
        {
            return new BaseMessage { MessageId = messageId, CommandId = (short)messageId };
        }

        /// <summary>Parses len bytes of ms as the type registered for the server id; null if none is registered.</summary>
        public static IMessage DeserializeMessageData(int messageId, MemoryStream ms, int len)
        {
            IMessage data = NetworkSystem.Instance.ParseServerMessage(messageId, ms, len);
            if (data == null)
            {
                Debug.LogError("DeserializeMessageData: no server message registered for id " + messageId);
            }
            return data;
        }
    }
}
