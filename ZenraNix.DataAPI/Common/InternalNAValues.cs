using System;

namespace ZenraNix.DataAPI.Common
{
    /// <summary>
    /// The sentinel values that stand for "not available" in the data. <see cref="Int64"/> also
    /// offsets the N/A date, so it stays small enough for date arithmetic.
    /// </summary>
    internal class InternalNAValues
    {
        public InternalNAValues()
        {
            Double = double.MinValue;
            Int32 = int.MinValue;
            Int64 = int.MinValue;
            String = string.Empty;
            TimeSpan = TimeSpan.MinValue;
        }

        public double Double { get; private set; }

        public int Int32 { get; private set; }

        public long Int64 { get; private set; }

        public string String { get; private set; }

        public TimeSpan TimeSpan { get; private set; }
    }
}
