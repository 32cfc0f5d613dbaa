using log4net;
using System;
using System.Collections.Generic;

namespace ZenraNix.DataAPI.Logging
{
    internal static class LoggerContext
    {
        private const string TRANSACTION_ID = "TRANSACTION_ID";

        /// <summary>
        /// Create a log context for the Current thread
        /// </summary>
        public static bool CreateContext()
        {
            bool _isContextCreated = false;
            if (LoggerContext.GetContext() == null)
            {
                String _transactionID;
                _transactionID = Guid.NewGuid().ToString();
                log4net.LogicalThreadContext.Properties[TRANSACTION_ID] = _transactionID;
                _isContextCreated = true;
            }
            return _isContextCreated;
        }

        public static object GetContext()
        {
            return log4net.LogicalThreadContext.Properties[TRANSACTION_ID];
        }

        internal static void ClearContext()
        {
            log4net.LogicalThreadContext.Properties.Remove(TRANSACTION_ID);
        }

        internal static bool SetContext(object _loggerContext)
        {
            bool _isContextSet = false;
            if (_loggerContext == null) { _isContextSet = false; return false; };
            log4net.LogicalThreadContext.Properties[TRANSACTION_ID] = _loggerContext;
            _isContextSet = true;
            return _isContextSet;
        }
    }
}
