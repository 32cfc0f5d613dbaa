/*
 * Converts native date-time records into DateTime values by clamping each field to the matching
 * part of DateTime.MinValue and DateTime.MaxValue. The constructor reads those bounds once into
 * fields, so GetDate only compares integers.
 */
namespace ZenraNix.DataAPI.XenithServices.Native.TSI
{
    using System;
    using System.Reflection;
    using ZenraNix.DataAPI.XenithServices.TSI6Provider;

    [Obfuscation(Exclude = true)]
    internal partial class TSITableReader : ITSITableReader
    {
        // Fields
        private int minYear;
        private int minMonth;
        private int minDay;
        private int minHour;
        private int minMinute;
        private int minSecond;
        private int minMillisecond;
        private int maxYear;
        private int maxMonth;
        private int maxDay;
        private int maxHour;
        private int maxMinute;
        private int maxSecond;
        private int maxMillisecond;

        // Methods
        public TSITableReader()
        {
            // MinValue gives year 1, month 1, day 1 and zero time parts, and MaxValue gives
            // 9999-12-31 23:59:59.999, so these fields become the lower and upper bound for each
            // field.
            DateTime minValue = DateTime.MinValue;
            this.minYear = minValue.Year;
            this.minMonth = minValue.Month;
            this.minDay = minValue.Day;
            this.minHour = minValue.Hour;
            this.minMinute = minValue.Minute;
            this.minSecond = minValue.Second;
            this.minMillisecond = minValue.Millisecond;
            DateTime maxValue = DateTime.MaxValue;
            this.maxYear = maxValue.Year;
            this.maxMonth = maxValue.Month;
            this.maxDay = maxValue.Day;
            this.maxHour = maxValue.Hour;
            this.maxMinute = maxValue.Minute;
            this.maxSecond = maxValue.Second;
            this.maxMillisecond = maxValue.Millisecond;
        }

        /// <summary>
        /// The pointer must reference a readable record, because it is dereferenced without a null
        /// check.
        /// </summary>
        private unsafe DateTime GetDate(_TSI_DATETIME* tsiDateTime)
        {
            // Each field is clamped on its own: Year 0 becomes 1, Month 13 becomes 12, Hour 24
            // becomes 23, and values already in range pass unchanged.
            int year = Math.Min(this.maxYear, Math.Max(tsiDateTime->Year, this.minYear));
            int month = Math.Min(this.maxMonth, Math.Max(tsiDateTime->Month, this.minMonth));
            int day = Math.Min(this.maxDay, Math.Max(tsiDateTime->Day, this.minDay));
            int hour = Math.Min(this.maxHour, Math.Max(tsiDateTime->Hour, this.minHour));
            int minute = Math.Min(this.maxMinute, Math.Max(tsiDateTime->Minute, this.minMinute));
            int second = Math.Min(this.maxSecond, Math.Max(tsiDateTime->Second, this.minSecond));
            int millisecond = Math.Min(this.maxMillisecond, Math.Max(tsiDateTime->Millisecond, this.minMillisecond));
            // Unspecified kind attaches no time-zone meaning, so callers decide whether the value
            // is local or UTC.
            return new DateTime(year, month, day, hour, minute, second, millisecond, DateTimeKind.Unspecified);
        }
    }
}
