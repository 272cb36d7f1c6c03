// Stand-in for the video server SDK's time conversion (VideoOS.Sdk.IsolatedStorageLib.TimeConverter).
using System;

namespace VideoOS.Sdk.IsolatedStorageLib
{
    /// <summary>
    /// Converts times to the form the audio player takes them in: milliseconds since 1970-01-01 UTC.
    /// </summary>
    public static class TimeConverter
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Converts a time (local unless its Kind says UTC) to milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static double ToDouble(DateTime time)
        {
            return (time.ToUniversalTime() - Epoch).TotalMilliseconds;
        }
    }
}
