/*
 * Frames protobuf messages for the social socket and reads frames back into messages. Each frame
 * is a 10-byte header (a 4-byte total length, a 4-byte field written as zero, a 2-byte message id)
 * followed by the protobuf payload.
 */
using System;
using System.IO;
using GEngine.Message;
using Google.Protobuf;

namespace IxroLia
{
    public class SocialUtils
    {
        /// <summary>
        /// Any exception from constructing T is logged and swallowed, and default(T), null for
        /// reference types, is returned.
        /// </summary>
        public static T CreateMsg<T>() where T : IMessage
        {
            T msg = default(T);
            try
            {
                msg = (T) Activator.CreateInstance(typeof(T));
            }
            catch (Exception e)
            {
                Logger.Log("createMsg error --------------- {0}", e.ToString());
            }

            return msg;
        }

        public static byte[] SerializeMsg(P.Id msgId, IMessage msg)
        {
            var msgContentByte = msg.ToByteArray();
            // The 10 extra bytes are the header; a 20-byte payload gives a 30-byte frame whose
            // first field holds 30, the whole frame length.
            int length = msgContentByte.Length + 10;
            byte[] requestData = new byte[length];
            int messageIndex = 0;
            messageIndex = requestData.writeIntToBuffer(length, messageIndex);
            messageIndex = requestData.writeIntToBuffer(0, messageIndex);
            messageIndex = requestData.writeShortToBuffer((short) msgId, messageIndex);
            for (int i = 0; i < msgContentByte.Length; i++)
            {
                messageIndex = requestData.writeByteToBuffer(msgContentByte[i], messageIndex);
            }

            return requestData;
        }

        /// <summary>
        /// The payload length comes from data.Length minus the 10-byte header, so the payload is
        /// everything after the header, and the id read at offset 8 chooses the message type in
        /// MessageDataFactory.
        /// </summary>
        public static IMessage DeserializeMsg(out int msgId, byte[] data)
        {
            int length = data.readInt32FromBuffer(0);
            int sn = data.readInt32FromBuffer(4);
            msgId = (int)data.readShortFromBuffer(8);
            int len = data.Length - 10;
            MemoryStream ms = new MemoryStream();
            ms.Write(data, 10, len);
            ms.Position = 0;
            var message = MessageDataFactory.DeserializeMessageData(msgId, ms, len);
            return message;
        }

        public delegate void OnSocialAfterLoginDele();

        public OnSocialAfterLoginDele OnSocialAfterLogin;
    }
}
