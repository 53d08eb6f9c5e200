/*
 * Answers date questions from one shared cached DateTime. Each query first refreshes the cache to
 * the current time, unless theHoldFlag is true and a value is already cached. A date set by
 * TestDate or SetNow therefore lasts only until a query is made without the flag.
 */
using System;

public static class DateTimeUtil
{
    static DateTime itsDateTime;
    static bool itsDataFlag = false;

    /// <summary>
    /// For an invalid date, the DateTime constructor throws.
    /// </summary>
    public static void TestDate(int theYear, int theMonth, int theDay)
    {
        itsDateTime = new DateTime(theYear, theMonth, theDay);
        itsDataFlag = true;
    }

    public static void SetNow()
    {
        itsDateTime = DateTime.Now;
        itsDataFlag = true;
    }


    public static int GetDayOfYear(bool theHoldFlag = false)
    {
        SetDateTime(theHoldFlag);
        return itsDateTime.DayOfYear;
    }


    public static string GetTimeStamp(bool theHoldFlag = false)
    {
        SetDateTime(theHoldFlag);
        // Twelve digits: two-digit year, month, day, hour in 24-hour form, minute and second.
        return itsDateTime.ToString("yyMMddHHmmss");
    }


    public static bool CheckNewYear(bool theHoldFlag = false)
    {
        SetDateTime(theHoldFlag);
        // Days 1 to 3 of the year, which are January 1 to 3.
        return (itsDateTime.DayOfYear <= 3);
    }


    public static bool CheckAprilFool(bool theHoldFlag = false)
    {
        SetDateTime(theHoldFlag);
        return (itsDateTime.Day == 1 && itsDateTime.Month == 4);
    }


    public static bool CheckLuckyDay(bool theHoldFlag = false)
    {
        SetDateTime(theHoldFlag);
        // True on 1/1, 3/3, 5/5, 7/7, 9/9 and 11/11.
        return (itsDateTime.Day == itsDateTime.Month && itsDateTime.Month % 2 == 1);
    }


    static void SetDateTime(bool theHoldFlag = false)
    {
        if (!theHoldFlag || !itsDataFlag)
        {
            itsDateTime = DateTime.Now;
            itsDataFlag = true;
        }
    }

}
