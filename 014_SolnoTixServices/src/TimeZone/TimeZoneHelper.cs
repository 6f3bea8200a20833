/*
 * Returns the tzdb id of the machine's local zone. A system id that tzdb knows is used as it is;
 * otherwise it is mapped as a Windows id, which gives null if there is no mapping.
 */
using System;
using NodaTime;
using NodaTime.TimeZones;

namespace SolnoTix.Services.TimeZone
{
	public static class TimeZoneHelper
	{
		public static string GetLocalShortTimeZone()
		{
			var timeZoneId = TimeZoneInfo.Local.Id;
			var dateTimeZone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(timeZoneId);
			if (dateTimeZone == null)
			{
				TzdbDateTimeZoneSource.Default.WindowsMapping.PrimaryMapping.TryGetValue(timeZoneId, out var value);
				return value;
			}

			return dateTimeZone.Id;
		}
	}
}
