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
            DateTime minValue = DateTime.MinValue;
            this.minYear = minValue.Year;
            this.minMonth = minValue.Month;
            this.minDay = minValue.Day;
            this.minHour = minValue.Hour;
            this.minMinute = minValue.Minute;
            this.minSecond = minValue.Second;
            this.minMillisecond = minValue.Millisecond;
            minValue = DateTime.MaxValue;
            this.maxYear = minValue.Year;
            this.maxMonth = minValue.Month;
            this.maxDay = minValue.Day;
            this.maxHour = minValue.Hour;
            this.maxMinute = minValue.Minute;
            this.maxSecond = minValue.Second;
            this.maxMillisecond = minValue.Millisecond;
        }

        private unsafe DateTime GetDate(_TSI_DATETIME* tsiDateTime)
        {
            int num19 = this.maxYear;
            int num18 = this.minYear;
            short* num1 = (short*)tsiDateTime;
            int num17 = Math.Min(num19, Math.Max((int)*num1, num18));
            int num21 = this.maxMonth;
            int num20 = this.minMonth;
            sbyte* num2 = (sbyte*)((nint)tsiDateTime + 2);
            int num15 = Math.Min(num21, Math.Max((int)*num2, num20));
            int num23 = this.maxDay;
            int num22 = this.minDay;
            sbyte* num3 = (sbyte*)((nint)tsiDateTime + 3);
            int num13 = Math.Min(num23, Math.Max((int)*num3, num22));
            int num25 = this.maxHour;
            int num24 = this.minHour;
            sbyte* num4 = (sbyte*)((nint)tsiDateTime + 4);
            int num11 = Math.Min(num25, Math.Max((int)*num4, num24));
            int num27 = this.maxMinute;
            int num26 = this.minMinute;
            sbyte* num5 = (sbyte*)((nint)tsiDateTime + 5);
            int num9 = Math.Min(num27, Math.Max((int)*num5, num26));
            int num29 = this.maxSecond;
            int num28 = this.minSecond;
            sbyte* num6 = (sbyte*)((nint)tsiDateTime + 6);
            int num7 = Math.Min(num29, Math.Max((int)*num6, num28));
            int num31 = this.maxMillisecond;
            int num30 = this.minMillisecond;
            short* num8 = (short*)((nint)tsiDateTime + 8);
            int num32 = Math.Min(num31, Math.Max((int)*num8, num30));
            DateTime date1
              = new DateTime(num17, num15, num13, num11, num9, num7,
              num32, DateTimeKind.Unspecified);
            return date1;
        }
    }
}
