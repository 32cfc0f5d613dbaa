using System;
using System.IO;
using System.Linq;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.TSI6Provider;

namespace ZenraNix.DataAPI.XenithServices
{
    /// <summary>
    /// Provides a service locator for the current version of Eikon installed.
    /// </summary>
    class EikonServiceLocator
    {
        private static ILogger _logger = LoggerFactory.Current.GetLogger(typeof(EikonServiceLocator));

        #region Public static methods

        /// <summary>
        /// Creates a version specific instance of ITradeSessionHandler.
        /// </summary>
        /// <returns></returns>
        public static ITradeSessionHandler CreateTradeSessionHandler()
        {
            if (s_eikonMajor == 3 && s_eikonMinor == 5 && s_eikonUpdate >= 10)
            {
                return new TradeSessionHandler_3_0_0();
            }
            else if (s_eikonMajor == 4 && s_eikonMinor == 0)
            {
                return new TradeSessionHandler_3_0_0();
            }
            else
            {
                return new TradeSessionHandler_3_0_0();
            }
        }

        /// <summary>
        /// Creates an instance of ITSITableReader.
        /// </summary>
        /// <returns>null when not supported</returns>
        public static ITSITableReader CreateTSITableReader()
        {
            ITSITableReader tsiTableReader = null;
            if (tsiTableReader == null)
            {
                tsiTableReader = LoadNativeService<ITSITableReader>("ZenraNix.DataAPI.XenithServices.Native.TSI.TSITableReader");
            }
            if (tsiTableReader == null)
            {
                // We fallback to managed implementation
                tsiTableReader = new TSITableReader();
            }

            return tsiTableReader;
        }
        #endregion Public static methods

        #region Private static methods

        private static TServiceInterface LoadNativeService<TServiceInterface>(string typeName)
        {
            TServiceInterface service = default(TServiceInterface);
            // For each possible native assembly
            Exception exception = null;
            for (int i = 0; i < s_nativeAssemblyNames.Length && service == null; i++)
            {
                try
                {
                    string assemblyName = s_nativeAssemblyNames[i];
                    _logger.InfoFormat("Loading {0} from {1}.", typeof(TServiceInterface).Name, assemblyName);
                    service = (TServiceInterface)Activator.CreateInstance(assemblyName, typeName).Unwrap();
                    _logger.InfoFormat("{0} loaded", typeof(TServiceInterface).Name);
                }
                catch (FileNotFoundException ex)
                {
                    exception = ex;
                    _logger.InfoFormat("Failed to load {0}", typeof(TServiceInterface).Name);
                    _logger.Debug("Exception loading type:", ex);
                    // Ignore because it is expected.
                }
                catch (BadImageFormatException ex)
                {
                    exception = ex;
                    _logger.InfoFormat("Failed to load {0}", typeof(TServiceInterface).Name);
                    _logger.Debug("Exception loading type:", ex);
                    // Ignore because it is expected.
                }
            }

            // If we still don't have a service we must throw the exception.
            if (service == null && exception != null)
            {
                throw exception;
            }
            return service;
        }

        #endregion Private static methods

        #region Private static fields

        static int s_eikonMajor = 0;
        static int s_eikonMinor = 0;
        static int s_eikonUpdate = 0;
        static string[] s_nativeAssemblyNames = new string[] {
                "ZenraNix.DataAPI.Xenith.Eikon." + s_eikonMajor + "." + s_eikonMinor + "." + s_eikonUpdate,
                typeof(EikonServiceLocator).Assembly.FullName }; // the native TSI table reader is compiled into this library
        #endregion Private static fields

    }

}
