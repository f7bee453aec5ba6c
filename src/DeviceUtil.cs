using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Device facts the native side would report. The stand-in phone has no IMEI, SIM or store
    /// channel: the IMEI is the device id, the phone number and channel are empty.
    /// </summary>
    public static class DeviceUtil
    {
        public static string imeiId = SystemInfo.deviceUniqueIdentifier;
        public static string phoneNum = "";
        public static string channel = "";
    }
}
