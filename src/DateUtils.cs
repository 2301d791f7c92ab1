using System;
using System.Globalization;

/// <summary>
/// Date-time strings in one format, shared with TimerUtils.
/// </summary>
public class DateUtils
{
    public const string FORMAT = "yyyy-MM-dd HH:mm:ss";

    public enum Time
    {
        SEC
    }

    public static DateTime parse(string dateTime)
    {
        return DateTime.ParseExact(dateTime, FORMAT, CultureInfo.InvariantCulture);
    }

    public static string toString(DateTime dateTime)
    {
        return dateTime.ToString(FORMAT, CultureInfo.InvariantCulture);
    }

    public static string addDateTime(string dateTime, int amount, Time unit)
    {
        // SEC is the only unit.
        return toString(parse(dateTime).AddSeconds(amount));
    }
}
