using System;

namespace ZenraNix.DataAPI.Logging
{
    internal static class LoggerStateExtensions
    {
        /// <summary>
        /// Makes the state (a transaction) the logger context until the returned object is disposed, which restores the context before it.
        /// </summary>
        /// <returns>The pushed state: its text is the state's.</returns>
        public static IDisposable PushState(this ILogger logger, object state)
        {
            return new LoggerState(state);
        }

        private sealed class LoggerState : IDisposable
        {
            private readonly object _state;
            private readonly object _previousState = LoggerContext.GetContext();

            public LoggerState(object state)
            {
                _state = state;
                LoggerContext.SetContext(state);
            }

            public void Dispose()
            {
                if (!LoggerContext.SetContext(_previousState))
                {
                    LoggerContext.ClearContext();
                }
            }

            public override string ToString()
            {
                return Convert.ToString(_state);
            }
        }
    }
}
