using System;
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Server clock. The server sends milliseconds (login Timestamp, ping Wtime, TimeZoneRawOffset);
    /// the game reads and compares times in Unix seconds, so GetServerTime/GetSyncEndServerTime,
    /// IsCrossDay and the DateTime helpers take or give seconds. Between syncs the clock runs on
    /// Time.realtimeSinceStartup; before the first sync it is this machine's clock.
    /// </summary>
    public static class TimeUtil
    {
        public const int SECOND_PERMINUTE = 60;
        public const int SECOND_PERHOUR = 3600;
        public const int SECOND_PERDAY = 86400;

        /// <summary>True after a good sync; the heartbeat clears it when a ping fails or the net is down.</summary>
        public static bool synSuccess = false;

        private static bool everSynced = false;
        private static double serverSecondsAtSync;
        private static float realtimeAtSync;
        private static long timeZoneOffsetMs = (long)TimeZoneInfo.Local.BaseUtcOffset.TotalMilliseconds;

        /// <summary>Takes the server time in milliseconds; 0 or less (a failed login's placeholder) is ignored.</summary>
        public static void ResetServerTime(long serverMs)
        {
            if (serverMs <= 0)
            {
                return;
            }
            serverSecondsAtSync = serverMs / 1000.0;
            realtimeAtSync = Time.realtimeSinceStartup;
            everSynced = true;
            synSuccess = true;
        }

        /// <summary>The server's time zone offset from UTC in milliseconds; days change at its midnight.</summary>
        public static void SetTimeZoneOff(long offsetMs)
        {
            timeZoneOffsetMs = offsetMs;
        }

        /// <summary>Server time now, in Unix seconds.</summary>
        public static long GetServerTime()
        {
            if (!everSynced)
            {
                return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            return (long)(serverSecondsAtSync + (Time.realtimeSinceStartup - realtimeAtSync));
        }

        /// <summary>Server time now, in Unix seconds, counted on from the end of the last sync (the same clock as GetServerTime).</summary>
        public static long GetSyncEndServerTime()
        {
            return GetServerTime();
        }

        /// <summary>True when synced and the last sync is recent: within two heartbeat intervals and a second.</summary>
        public static bool RealSynSuccess(float pingInterval)
        {
            return synSuccess && Time.realtimeSinceStartup - realtimeAtSync <= pingInterval * 2 + 1;
        }

        /// <summary>True when the server day (at the server's time zone) of now is later than that of the given Unix seconds.</summary>
        public static bool IsCrossDay(long seconds)
        {
            return ServerDay(GetServerTime()) > ServerDay(seconds);
        }

        /// <summary>Unix seconds as a UTC date from 1970-01-01; a duration in seconds gives Day = whole days + 1.</summary>
        public static DateTime GetUTCDateTime(long seconds)
        {
            return DateTime.UnixEpoch.AddSeconds(seconds);
        }

        /// <summary>Unix seconds as this device's local date and time.</summary>
        public static DateTime GetClientDateTime(long seconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
        }

        private static long ServerDay(long seconds)
        {
            return (long)Math.Floor((seconds + timeZoneOffsetMs / 1000.0) / SECOND_PERDAY);
        }
    }
}
