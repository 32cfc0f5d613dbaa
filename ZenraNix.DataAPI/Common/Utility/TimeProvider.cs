using System;

namespace ZenraNix.DataAPI.Common.Utility
{
    /// <summary>
    /// The clock the library reads.
    /// </summary>
    internal class TimeProvider
    {
        private static readonly TimeProvider _current = new TimeProvider();

        public static TimeProvider Current
        {
            get { return _current; }
        }

        public DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }
    }
}
