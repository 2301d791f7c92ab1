using System;

/// <summary>
/// Current date-time as a string in DateUtils.FORMAT.
/// </summary>
public class TimerUtils
{
    private static TimerUtils instance;

    public static TimerUtils Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TimerUtils();
            }
            return instance;
        }
    }

    public string getCurrentDateTimeString()
    {
        return DateUtils.toString(DateTime.Now);
    }
}
