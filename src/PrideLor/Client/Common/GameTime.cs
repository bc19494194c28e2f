using System;
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// A span of seconds split into years, months (30 days), days, hours, minutes and seconds; and,
    /// statically, the server's clock: the seconds since 1970 that the server last gave
    /// (SetServerTime), advanced by the frame loop's unscaled time since then.
    /// </summary>
    public class GameTime
    {
        private const long SECONDS_PER_MINUTE = 60;
        private const long SECONDS_PER_HOUR = 3600;
        private const long SECONDS_PER_DAY = 86400;
        private const long SECONDS_PER_MONTH = 30 * SECONDS_PER_DAY;
        private const long SECONDS_PER_YEAR = 365 * SECONDS_PER_DAY;

        private static uint s_ServerTime = 0;
        private static float s_ServerTimeSetAt = 0f;

        public int Year = 0;
        public int Mounth = 0;
        public int Day = 0;
        public int Hour = 0;
        public int Minute = 0;
        public int Second = 0;

        public GameTime()
        {
        }

        public GameTime(long seconds)
        {
            UpdateTime(seconds);
        }

        public GameTime(float seconds)
            : this((long)seconds)
        {
        }

        public void UpdateTime(float seconds)
        {
            UpdateTime((long)seconds);
        }

        /// <summary>
        /// Splits the span again; a negative span counts as zero.
        /// </summary>
        public void UpdateTime(long seconds)
        {
            long rest = seconds < 0 ? 0 : seconds;
            Year = (int)(rest / SECONDS_PER_YEAR);
            rest %= SECONDS_PER_YEAR;
            Mounth = (int)(rest / SECONDS_PER_MONTH);
            rest %= SECONDS_PER_MONTH;
            Day = (int)(rest / SECONDS_PER_DAY);
            rest %= SECONDS_PER_DAY;
            Hour = (int)(rest / SECONDS_PER_HOUR);
            rest %= SECONDS_PER_HOUR;
            Minute = (int)(rest / SECONDS_PER_MINUTE);
            Second = (int)(rest % SECONDS_PER_MINUTE);
        }

        /// <summary>
        /// Called with the time carried by the login and sync messages.
        /// </summary>
        public static void SetServerTime(uint serverTime)
        {
            s_ServerTime = serverTime;
            s_ServerTimeSetAt = Time.unscaledTime;
        }

        /// <summary>
        /// The server's time now, in seconds since 1970; 0 before the server gave one.
        /// </summary>
        public static uint ServerTime
        {
            get
            {
                if (s_ServerTime == 0)
                {
                    return 0;
                }
                return s_ServerTime + (uint)Math.Max(0f, Time.unscaledTime - s_ServerTimeSetAt);
            }
        }

        public static DateTime ServerDateTime
        {
            get { return CommonFunc.GetDateTimeByUnsignedInt32From1970(ServerTime); }
        }
    }
}
