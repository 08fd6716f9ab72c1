/*
 * Converts between Unix-millisecond timestamps held as strings, local DateTime values and
 * fixed-format date strings, with the invariant culture throughout. The epoch, shown in local
 * time, marks an unset value, and the parsers fall back to it on empty or unparsable input.
 */
using System;
using System.Globalization;

/// <summary>
/// 时间工具: 时间戳为Unix毫秒数(字符串), 返回的DateTime为本地时间
/// 未初始化的时间为时间戳0, 未初始化的日期字符串为NO_INIT_DATE_STR
/// </summary>
public class CibaDateTime
{
	static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static readonly DateTime NO_INIT_DATETIME = epoch.ToLocalTime();
	/// <summary>
	/// Static fields initialize in order, so epoch and NO_INIT_DATETIME must come before this line
	/// that formats them.
	/// </summary>
	public static readonly string NO_INIT_DATE_STR = DateTimeToDateString(NO_INIT_DATETIME);

	public static DateTime TimestampToDateTime(string timestamp)
	{
		if (string.IsNullOrEmpty(timestamp))
			return NO_INIT_DATETIME;
		// Example: "1000" gives 1970-01-01 00:00:01 UTC, which is then shifted to the local zone.
		return epoch.AddMilliseconds(long.Parse(timestamp, CultureInfo.InvariantCulture)).ToLocalTime();
	}

	public static string DateTimeToTimestamp(DateTime dateTime)
	{
		// The cast drops any fraction of a millisecond.
		return ((long)(dateTime.ToUniversalTime() - epoch).TotalMilliseconds).ToString(CultureInfo.InvariantCulture);
	}

	public static bool IsNoInitTime(DateTime dateTime)
	{
		// Any time at or before the local epoch counts as unset, not only that exact value.
		return dateTime <= NO_INIT_DATETIME;
	}

	public static bool IsNoInitDate(string date)
	{
		return string.IsNullOrEmpty(date) || date == NO_INIT_DATE_STR;
	}

	public static string DateTimeToDateString(DateTime dateTime)
	{
		return dateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
	}

	public static string DateTimeToString(DateTime dateTime)
	{
		return dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	public static DateTime StringToDateTime(string str)
	{
		return StringToDateTime(str, NO_INIT_DATETIME);
	}

	public static DateTime StringToDateTime(string str, DateTime defaultValue)
	{
		DateTime dt;
		if (DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
			return dt;
		return defaultValue;
	}
}
