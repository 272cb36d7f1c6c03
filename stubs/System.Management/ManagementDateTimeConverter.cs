// Stand-in for System.Management.ManagementDateTimeConverter (WMI): converts WMI (DMTF) date times,
// yyyyMMddHHmmss.ffffff+UUU with the offset from UTC in minutes.

using System.Globalization;

namespace System.Management
{
    /// <summary>
    /// Converts between DateTime and WMI's DMTF date time text.
    /// </summary>
    public static class ManagementDateTimeConverter
    {
        /// <summary>
        /// Converts a DMTF date time to the local time of this machine.
        /// </summary>
        public static DateTime ToDateTime(string dmtfDate)
        {
            DateTime time = DateTime.ParseExact(dmtfDate.Substring(0, 21), "yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture);
            int offsetMinutes = int.Parse(dmtfDate.Substring(21), CultureInfo.InvariantCulture);
            return new DateTimeOffset(time, TimeSpan.FromMinutes(offsetMinutes)).LocalDateTime;
        }

        /// <summary>
        /// Converts a local time to a DMTF date time.
        /// </summary>
        public static string ToDmtfDateTime(DateTime date)
        {
            int offsetMinutes = (int)TimeZoneInfo.Local.GetUtcOffset(date).TotalMinutes;
            return date.ToString("yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture) + (offsetMinutes < 0 ? "-" : "+") + Math.Abs(offsetMinutes).ToString("000", CultureInfo.InvariantCulture);
        }
    }
}
