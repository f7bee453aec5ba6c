/*
 * Converts between the framed bytes on the wire and batched protocol messages. SerializeCommands
 * packs several requests plus account data into one CTS_Protocol_MSG, and DeserializeResponse
 * unpacks an STC_Protocol_MSG reply. Both use a 10-byte header made of an int32 length, an int32
 * request id and a short message id, followed by the protobuf body.
 */
using GEngine.Message;
using PAccount;
using System.Collections.Generic;
using System.IO;
using Google.Protobuf;
using PDef;

namespace IxroLia
{
    public static class EncodeTool
    {
        public static STC_Protocol_MSG DeserializeResponse(byte[] data)
        {
            if (data == null || data.Length <= 0)
            {
                return null;
            }
            // Header fields sit at offsets 0, 4 and 8; only messageId is used, to choose the
            // message type and its parser.
            int commandLengh = MessageUtils.readInt32FromBuffer(data, 0);
            int requestId = MessageUtils.readInt32FromBuffer(data, 4);
            short messageId = MessageUtils.readShortFromBuffer(data, 8);

            // The body is everything after the 10-byte header. For example, a 60-byte buffer gives
            // a 50-byte body, copied into a new stream that is rewound to 0 for reading.
            int bufLen = data.Length - 10;
            MemoryStream ms = new MemoryStream();
            ms.Write(data, 10, bufLen);
            ms.Position = 0;

            //反序列化
            IGameMessage response = MessageDataFactory.CreateSCMessage(messageId);
            response.MessageData = MessageDataFactory.DeserializeMessageData(messageId, ms, bufLen);

            (response as ITcpMessage).RequestId = 0;
            var msgData = response.MessageData;

            // The result is null when the parsed message is not an STC_Protocol_MSG, as it is for
            // null or empty input.
            STC_Protocol_MSG result = msgData as STC_Protocol_MSG;

            return result;
        }
    
        public static byte[] SerializeCommands(IEnumerable<ProtocolRequest> requests, long requestNo)
        {            
            CTS_Protocol_MSG handshake = new CTS_Protocol_MSG();

            Account account = new Account()
            {
                UserId = DBCache.Inst.user.UserId,
                Token = DBCache.Inst.user.Token,
                Seq = requestNo,
                ArchVersion = DBCache.Inst.user.Archversion,
                Imei = DeviceUtil.imeiId,
                ResVersion = UpdateManager.getInstance().updatePot.localResVersion,
                ClientVersion = "" + UpdateManager.getInstance().updatePot.clientVersion,
                DeviceId = UpdateManager.getInstance().updatePot.deviceId,
                GameId = SDKData.Instance.SDKUserId,
                GameToken = SDKData.Instance.SDKToken
            };
            handshake.Account = account;

            foreach (ProtocolRequest req in requests)
            {
                int msgId = req.baseMessage.MessageId;
                if (req.baseMessage.MessageData == null)
                    Logger.LogError("去对应场景注册该消息，暂不支持空协议");
                ByteString req_bytes = req.baseMessage.MessageData.ToByteString();

                // MsgIdAll and RequestAll are filled in step, so index i in both lists refers to
                // the same request.
                handshake.MsgIdAll.Add(msgId);
                handshake.RequestAll.Add(req_bytes);
            }

            //序列化到发送缓冲区
            byte[] msgbytes = handshake.ToByteArray();
            // The length field counts the whole frame including its header, so a 50-byte body
            // gives 60. The request id field is written as 0.
            int totalLen = msgbytes.Length + 10;
            byte[] returnbuf = new byte[totalLen];
            int index = 0;
            index = GEngine.Message.MessageUtils.writeIntToBuffer(returnbuf, totalLen, index);
            index = GEngine.Message.MessageUtils.writeIntToBuffer(returnbuf, 0, index);

            short msgID = 9998;
            index = GEngine.Message.MessageUtils.writeShortToBuffer(returnbuf, msgID, index);

            // Copies the body byte by byte after the header, so index ends at totalLen.
            for (int i = 0; i < msgbytes.Length; ++i)
            {
                index = GEngine.Message.MessageUtils.writeByteToBuffer(returnbuf, msgbytes[i], index);
            }
            return returnbuf;
        }
    }
}
