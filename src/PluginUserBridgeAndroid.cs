using System;
using NativeSdk;

namespace IxroLia
{
    /// <summary>
    /// Holds the native SDK object; its answers (event name, message) arrive on the player loop and
    /// are raised as the UIEventDefine event of the same name.
    /// </summary>
    public static class PluginUserBridgeAndroid
    {
        public static readonly NativePlugin MLxPluginUserJavaObj = new NativePlugin(OnNativeMessage);

        static void OnNativeMessage(string eventName, string msg)
        {
            var evt = (UIEventDefine)Enum.Parse(typeof(UIEventDefine), eventName);
            Singleton.Instance.TriggerHandler<string>(evt, msg);
        }
    }
}
