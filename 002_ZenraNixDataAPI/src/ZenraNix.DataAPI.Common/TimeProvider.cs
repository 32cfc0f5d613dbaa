using System;

namespace ZenraNix.DataAPI.Common.Utility
{
    /// <summary>
    /// The clock the library reads; replaceable so that time-outs can be tested.
    /// </summary>
    internal class TimeProvider
    {
        private static TimeProvider _current = new TimeProvider();

        public static TimeProvider Current
        {
            get { return _current; }
            set { _current = value ?? new TimeProvider(); }
        }

        public virtual DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }
    }
}
