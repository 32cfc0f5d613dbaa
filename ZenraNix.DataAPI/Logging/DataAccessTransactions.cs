using System;

namespace ZenraNix.DataAPI.Logging
{
    /// <summary>
    /// The transactions the log groups its lines by: each one an id that <see cref="LoggerContext"/> holds while it lasts.
    /// </summary>
    internal class DataAccessTransactions
    {
        private static readonly DataAccessTransactions _instance = new DataAccessTransactions();

        public static DataAccessTransactions Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Creates the id of a new transaction.
        /// </summary>
        public string CreateNewTransaction()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
