using System;
using System.Collections.Generic;
using System.IO;
using Google.Protobuf;

namespace GEngine.Net
{
    /// <summary>
    /// The message-id registry: client ids map to a creator of the request body, server ids to a
    /// parser of the reply or push body. A later registration of an id replaces the earlier one.
    /// </summary>
    public class NetworkSystem
    {
        public static readonly NetworkSystem Instance = new NetworkSystem();

        private readonly Dictionary<int, Func<int, IMessage>> clientMessages = new Dictionary<int, Func<int, IMessage>>();
        private readonly Dictionary<int, Func<MemoryStream, int, IMessage>> serverMessages = new Dictionary<int, Func<MemoryStream, int, IMessage>>();

        public void RegClientMessageByIL(int messageId, Func<int, IMessage> create)
        {
            clientMessages[messageId] = create;
        }

        public void RegServerMessageByIL(int messageId, Func<MemoryStream, int, IMessage> parse)
        {
            serverMessages[messageId] = parse;
        }

        public IMessage CreateClientMessage(int messageId)
        {
            return clientMessages.TryGetValue(messageId, out var create) ? create(messageId) : null;
        }

        public IMessage ParseServerMessage(int messageId, MemoryStream ms, int len)
        {
            return serverMessages.TryGetValue(messageId, out var parse) ? parse(ms, len) : null;
        }
    }
}
