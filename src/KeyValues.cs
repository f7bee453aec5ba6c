using System.Collections.Generic;

namespace IxroLia
{
    /// <summary>Named values handed to SocialSession listeners, e.g. "msg" (the decoded message), "socket", "code".</summary>
    public class KeyValues<K, V> : Dictionary<K, V>
    {
    }
}
