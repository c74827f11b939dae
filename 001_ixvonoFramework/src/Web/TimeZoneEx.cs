/*
 * Converts DateTime values between UTC and a client time zone stored under "ClientTime" in
 * SafeLocalStorage, falling back to the machine's local zone when none is stored. The extension
 * methods call the Convert methods, and the nullable overloads pass null through.
 */
namespace ixvono.Framework.Web
{
    using System;
    using ixvono.Framework;

    public static class TimeZoneEx
    {

        public static void SetClientTimeZone(string timeZoneId)
        {
            TimeZoneInfo tz;

            // A null or empty id selects the local zone; an id that FindSystemTimeZoneById does
            // not know throws TimeZoneNotFoundException.
            if (string.IsNullOrEmpty(timeZoneId))
            {
                tz = TimeZoneInfo.Local;
            }
            else
            {
                tz = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            }

            SafeLocalStorage.StoreItem<TimeZoneInfo>("ClientTime", tz);
        }

        public static TimeZoneInfo ClientTimeZone
        {
            get
            {
                TimeZoneInfo result = SafeLocalStorage.RetrieveItem<TimeZoneInfo>("ClientTime");

                if (result == null)
                {
                    result = TimeZoneInfo.Local;
                }

                return result;
            }
        }

        public static DateTime ConvertClientToUtcTime(DateTime date)
        {
            // The kind is reset to Unspecified because TimeZoneInfo.ConvertTimeToUtc throws when a
            // Local or Utc kind disagrees with the source zone; the ticks are kept, so the value
            // is read as client time. Example: 14:00 in a zone at UTC+02:00 with no daylight shift
            // becomes 12:00 UTC.
            if (date.Kind != DateTimeKind.Unspecified)
            {
                date = new DateTime(date.Ticks, DateTimeKind.Unspecified);
            }

            return TimeZoneInfo.ConvertTimeToUtc(date, ClientTimeZone);
        }
        public static DateTime ConvertUtcToClientTime(DateTime date)
        {
            if (date.Kind != DateTimeKind.Unspecified)
            {
                date = new DateTime(date.Ticks, DateTimeKind.Unspecified);
            }

            return TimeZoneInfo.ConvertTimeFromUtc(date, ClientTimeZone);
        }

        public static DateTime ToClientTime(this DateTime source)
        {
            return ConvertUtcToClientTime(source);
        }
        public static DateTime? ToClientTime(this DateTime? source)
        {
            if (source == null)
            {
                return null;
            }

            return ConvertUtcToClientTime((DateTime)source);
        }

        public static DateTime ToUtcTime(this DateTime source)
        {
            return ConvertClientToUtcTime(source);
        }
        public static DateTime? ToUtcTime(this DateTime? source)
        {
            if (source == null)
            {
                return null;
            }

            return ConvertClientToUtcTime((DateTime)source);
        }
    }
}
