using Google.Protobuf;

namespace GEngine.Message
{
    /// <summary>A message read from the wire: its protobuf body and the serial of the frame it came in.</summary>
    public interface IGameMessage
    {
        IMessage MessageData { get; set; }
        int RequestId { get; set; }
    }

    public interface ITcpMessage
    {
        int RequestId { get; set; }
    }

    /// <summary>
    /// One message of the 10-byte-header frame: MessageId/CommandId is the P.Id code written as
    /// the header's int16, RequestId the header's serial, MessageData the protobuf body.
    /// </summary>
    public class BaseMessage : IGameMessage, ITcpMessage
    {
        public int MessageId;
        public short CommandId;
        public int RequestId { get; set; }
        public IMessage MessageData { get; set; }
    }
}
