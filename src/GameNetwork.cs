/*
 * Lazily created singleton with two static protobuf helpers: one builds an empty message of a
 * given type, the other parses a given number of bytes from a stream.
 */
using System;
using System.IO;
using Google.Protobuf;
using IxroLia;

public class GameNetwork
{
    private static GameNetwork _instance = null;

    public static GameNetwork Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameNetwork();
            }
            return _instance;
        }
    }

    public static IMessage CreatingDataTest<T>(int msgId) where T : IMessage
    {
        T msg = default(T);
        try
        {
            // If construction throws, the exception is logged and default(T) is returned.
            msg = Activator.CreateInstance<T>();
        }
        catch (Exception e)
        {
            Logger.Log(">>>>>>>>>>>>" + e.ToString());
        }
        return msg;
    }

    public static IMessage DeserializeData<T>(MemoryStream ms, int dataSize) where T : IMessage
    {
        try
        {
            var parser = new MessageParser<T>(() => (T)Activator.CreateInstance(typeof(T)));
            byte[] buffer = new byte[dataSize];
            // Reads from the stream's current position; any exception during reading or parsing
            // returns default(T).
            ms.Read(buffer, 0, dataSize);
            return parser.ParseFrom(buffer);
        }
        catch
        {
            Logger.LogBlue("-------catch------");
            return default(T);
        }
    }
}
