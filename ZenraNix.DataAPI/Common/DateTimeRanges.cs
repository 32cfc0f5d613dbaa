using System;

namespace ZenraNix.DataAPI.Common
{
    /// <summary>
    /// The range of dates that the data can hold.
    /// </summary>
    internal static class DateTimeRanges
    {
        public static readonly DateTime MinDateTime = DateTime.MinValue;

        public static readonly DateTime MaxDateTime = DateTime.MaxValue;
    }
}
