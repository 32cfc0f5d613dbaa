namespace ZenraNix.DataAPI.Logging
{
    internal static class LoggerFactory
    {
        private static ILoggerFactory _current = null;

        public static ILoggerFactory Current {
            get
            {
                // if a logger factory has not been set, just make a new Log4Net one.
                if (_current == null)
                {
                    _current = new Log4NetLogFactory();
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
