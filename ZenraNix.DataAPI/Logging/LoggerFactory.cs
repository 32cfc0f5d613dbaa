namespace ZenraNix.DataAPI.Logging
{
    internal static class LoggerFactory
    {
        private static ILoggerFactory _current = null;
        private static readonly object _lock = new object();

        public static ILoggerFactory Current {
            get
            {
                // if a logger factory has not been set, just make a new Log4Net one.
                lock (_lock)
                {
                    if (_current == null)
                    {
                        _current = new Log4NetLogFactory();
                    }
                }
                return _current;
            }

            set
            {
                _current = value;
            }
        }
    }
}
