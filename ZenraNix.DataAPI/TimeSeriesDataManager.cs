namespace ZenraNix.DataAPI
{
    using COM = ZenraNix.DataAPI.COM;
    using ZenraNix.DataAPI.Logging;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("4CA498DB-F51B-4A69-81A6-A2FC6911F4CD")]
    [ProgId("ZenraNixDataAPI.TimeSeriesDataManager")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(ITimeSeriesDataManagerEvents))]
    public class TimeSeriesDataManager : COM::ObjectSafety, ITimeSeriesDataManager
    {
        #region fields
        private static readonly ILogger _logger;
        private object _loggerContext;
        #endregion

        #region constructors
        public TimeSeriesDataManager()
        {
            var loggerContextCreated = LoggerContext.CreateContext();
            _loggerContext = LoggerContext.GetContext();
            if (loggerContextCreated)
            {
                LoggerContext.ClearContext();
            }
        }
        #endregion

        #region ITimeSeriesDataManager Members

        public void Connect(IDataAPIConfiguration configuration)
        {
            TimeSeriesDataManagerSingleton.Instance.StateChanged += new DataManagerStateChangedEventHandler(Instance_DataManagerStateChanged);

            TimeSeriesDataManagerSingleton.Instance.Connect(configuration);
        }

        public void Close()
        {
            if (TimeSeriesDataManagerSingleton.Instance == null)
            {
                return;
            }

            TimeSeriesDataManagerSingleton.Instance.StateChanged -= Instance_DataManagerStateChanged;
            TimeSeriesDataManagerSingleton.Instance.Close();
        }

        #region StateChanged

        [DispId(1)]
        public event DataManagerStateChangedEventHandler StateChanged;

        private void Instance_DataManagerStateChanged(object sender, IDataManagerStateChangedArgs e)
        {
            StateChanged?.Invoke(sender, e);
        }

        #endregion

        public DataManagerState State
        {
            get { return TimeSeriesDataManagerSingleton.Instance.State; }
        }

        public IDataAccessException DataProviderException
        {
            get { return TimeSeriesDataManagerSingleton.Instance.DataProviderException; }
        }

        public ISnapshotService SnapshotService
        {
            get { return TimeSeriesDataManagerSingleton.Instance.SnapshotService; }
        }

        public ISubscriptionService SubscriptionService
        {
            get { return TimeSeriesDataManagerSingleton.Instance.SubscriptionService; }
        }

        #region NetworkConnectivityStateChanged

        [DispId(2)]
        public event DataManagerNetworkStateChangedEventHandler NetworkConnectivityStateChanged
        {
            add { TimeSeriesDataManagerSingleton.Instance.NetworkConnectivityStateChanged += value; }
            remove { TimeSeriesDataManagerSingleton.Instance.NetworkConnectivityStateChanged -= value; }
        }

        #endregion

        #endregion
    }
}
