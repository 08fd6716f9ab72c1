/*
 * Adds an extension method on DateTime that forwards to CibaDateTime.IsNoInitTime.
 */
using System;

public static class DateTimeHelper
{
	public static bool IsNoInitTime(this DateTime dateTime)
	{
		return CibaDateTime.IsNoInitTime (dateTime);
	}
}
