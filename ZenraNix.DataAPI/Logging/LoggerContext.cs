/*
 * Keeps a transaction id under one key in log4net's logical thread context, so log lines along one
 * logical flow can share it. CreateContext adds a new GUID only when no id is set. SetContext and
 * ClearContext copy an id in or remove it.
 */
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
            bool isContextCreated = false;
            // An existing id is kept. A nested call returns false and shares the outer id.
            if (LoggerContext.GetContext() == null)
            {
                String transactionId = Guid.NewGuid().ToString();
                log4net.LogicalThreadContext.Properties[TRANSACTION_ID] = transactionId;
                isContextCreated = true;
            }
            return isContextCreated;
        }

        public static object GetContext()
        {
            return log4net.LogicalThreadContext.Properties[TRANSACTION_ID];
        }

        internal static void ClearContext()
        {
            log4net.LogicalThreadContext.Properties.Remove(TRANSACTION_ID);
        }

        internal static bool SetContext(object loggerContext)
        {
            // Null is rejected, returning false, rather than being stored.
            if (loggerContext == null) { return false; }
            log4net.LogicalThreadContext.Properties[TRANSACTION_ID] = loggerContext;
            return true;
        }
    }
}
