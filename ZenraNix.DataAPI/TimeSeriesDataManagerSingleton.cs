namespace ZenraNix.DataAPI
{
    using ZenraNix.DataAPI.Logging;
    using ZenraNix.DataAPI.SnapshotService;
    using ZenraNix.DataAPI.SubscriptionService;
    using ZenraNix.DataAPI.XenithServices.Authorization;
    using ZenraNix.DataAPI.XenithServices.PixlProvider;
    using ZenraNix.DataAPI.XenithServices.SearchProvider;
    using ZenraNix.DataAPI.XenithServices.TSI6Provider;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;

    internal class TimeSeriesDataManagerSingleton : ITimeSeriesDataManager, IDisposable
    {
        public static TimeSeriesDataManagerSingleton Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new TimeSeriesDataManagerSingleton();
                        }
                    }
                }

                return _instance;
            }
        }

        private DataProvider.ITimeSeriesDataProvider _timeSeriesDataProvider;
        private DataProvider.IAuthorizationProvider _authorizationProvider;
        private DataProvider.IRealTimeProvider _realTimeProvider;
        private DataProvider.ISearchProvider _searchProvider;
        private DataProvider.ITimeSeriesProviderPlugin _providerPlugin;

        private AsyncOperation _asyncOp;
        private long _connectCount = 0;

        private volatile IDataAccessException _dataProviderException;
        private volatile DataManagerState _state;
        private volatile IDataManagerStateChangedArgs _currentDataProviderState = new DataManagerStateChangedArgs(DataManagerState.Initial);
        private volatile DataProvider.AuthorizationStateChangedArgs _currentAuthorizationProviderState = new DataProvider.AuthorizationStateChangedArgs(DataProvider.AuthorizationState.Initial);
        private volatile IDataManagerStateChangedArgs _currentSearchProviderState = new DataManagerStateChangedArgs(DataManagerState.Initial);
        private volatile IDataManagerStateChangedArgs _currentRealTimeProviderState = new DataManagerStateChangedArgs(DataManagerState.Initial);
        private int _isProcessingCallbacks = 0;

        private ZenraNix.DataAPI.SubscriptionService.SubscriptionService _subscriptionService;
        private ZenraNix.DataAPI.SnapshotService.SnapshotService _snapshotServiceActual;
        private ISnapshotService _snapshotServiceLogger;

        private volatile bool _sendEvents = false;

        private static TimeSeriesDataManagerSingleton _instance;
        private static object _instanceLock = new object();

        private object _stateLock = new object();
        private object _lockEvents = new object();
        private List<EventData> _events = new List<EventData>();

        internal TimeSeriesDataManagerSingleton()
        {
            _subscriptionService = new ZenraNix.DataAPI.SubscriptionService.SubscriptionService();
            _snapshotServiceActual = new ZenraNix.DataAPI.SnapshotService.SnapshotService(_subscriptionService, _subscriptionService);
            _snapshotServiceActual.Timeout = TimeSpan.FromMilliseconds(DataAPIConfigurationSingleton.Current.SnapshotTimeout);
            _snapshotServiceLogger = new SnapshotServiceLogger(_snapshotServiceActual);
            _providerPlugin = new DataProvider.TimeSeriesProviderPlugin(new AuthorizationProviderFactory(), new TimeSeriesProviderFactory(), new RealTimeProviderFactory(), new SearchProviderFactory());
        }

        internal DataProvider.ITimeSeriesProviderPlugin ProviderPlugin
        {
            get { return _providerPlugin; }
            set { _providerPlugin = value; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            this.Close();
        }

        #endregion

        #region ITimeSeriesDataManager Members

        public void Connect(IDataAPIConfiguration configuration)
        {
            #region Create ProviderPlugin
            DataAPIConfigurationSingleton.Current = (configuration as IDataAPIConfigurationInternal) ?? DataAPIConfigurationSingleton.Current;
            ValidateConfiguration(configuration);
            _snapshotServiceActual.Timeout = TimeSpan.FromMilliseconds(DataAPIConfigurationSingleton.Current.SnapshotTimeout);
            _asyncOp = AsyncOperationManager.CreateOperation(null);

            DataCacheSingleton.EnsureInstanceSet();
            DataCacheSingleton.Instance.Start();

            _timeSeriesDataProvider = _providerPlugin.TimeSeriesProviderFactory.CreateTimeSeriesProvider(configuration.ApplicationId, configuration.EnableUpdatesOnDelayedSymbols);
            _timeSeriesDataProvider.StateChanged += _timeSeriesDataProvider_StateChanged;

            _realTimeProvider = _providerPlugin.RealTimeProviderFactory.CreateRealtimeProvider();
            _realTimeProvider.StateChanged += _realTimeProvider_StateChanged;

            _authorizationProvider = _providerPlugin.AuthorizationProviderFactory.CreateAuthorizationProvider();
            _authorizationProvider.StateChanged += _authorizationProvider_StateChanged;
            _authorizationProvider.NetworkStateChanged += _authorizationProvider_NetworkStateChanged;

            _searchProvider = _providerPlugin.SearchProviderFactory.CreateSearchProvider();
            _searchProvider.StateChanged += _searchProvider_StateChanged;
            #endregion

            _subscriptionService.SetTimeSeriesDataProvider(_timeSeriesDataProvider);
            _subscriptionService.SetTimeSeriesDataManagerState(_timeSeriesDataProvider.State);
            _subscriptionService.SetRealtimeDataProvider(_realTimeProvider);
            _subscriptionService.SetRealtimeDataManagerState(_realTimeProvider.State);
            _subscriptionService.SetSearchProvider(_searchProvider);
            _subscriptionService.SetSearchDataManagerState(_searchProvider.State);
            _timeSeriesDataProvider.Connect();
            _realTimeProvider.Connect();
            _searchProvider.Connect();
            _authorizationProvider.Connect();
        }

        private void ValidateConfiguration(IDataAPIConfiguration configuration)
        {
            if (DataAPIConfigurationSingleton.Current.ChunkSize <= 0) throw new DataAccessException("'chunkSize' must be a positive integer.");

            if (configuration == null) throw new ArgumentNullException("configuration");
            if (configuration.LegacyConfiguration == null) throw new ArgumentNullException("configuration.LegacyConfiguration");
            if (configuration.LegacyConfiguration.ServiceUrl == null)
            {
                if (configuration.LegacyConfiguration.Host == null) throw new DataAccessException("Configuration parameter 'Host' is missing.");
                if (configuration.LegacyConfiguration.Tcp == null) throw new DataAccessException("Configuration parameter 'TCP' is missing.");
                if (configuration.LegacyConfiguration.Port == null) throw new DataAccessException("Configuration parameter 'Port' is missing.");
                if (configuration.LegacyConfiguration.PrivateKey == null) throw new DataAccessException("Configuration parameter 'PrivateKey' is missing.");
                if (configuration.LegacyConfiguration.Version == null) throw new DataAccessException("Configuration parameter 'Version' is missing.");
            }
            else
            {
                if (!string.Equals(configuration.LegacyConfiguration.ServiceUrl.Scheme, Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase)) throw new DataAccessException("The supplied service URL is not using the HTTP protocol.");
                if (configuration.LegacyConfiguration.ServiceUrl.IsFile) throw new DataAccessException("The supplied service URL is not pointing to a valid server.");
                if (configuration.LegacyConfiguration.ServiceUrl.AbsolutePath.Length <= 1 /* path is just "/" */) throw new DataAccessException("The supplied service URL does not point to any service instance.");
            }

            if (configuration.LegacyConfiguration.TimeOut <= 0) throw new DataAccessException("Parameter 'TimeOut' (miliseconds) is expected to have a positive integer value.");
            if (configuration.LegacyConfiguration.NetworkConnectivityCheckInterval <= 0) throw new DataAccessException("Parameter 'NetworkConnectivityCheckInterval' (miliseconds) is expected to have a positive integer value.");
            if (configuration.LegacyConfiguration.SessionKeepAliveInterval <= 0) throw new DataAccessException("Parameter 'SessionKeepAliveInterval' (miliseconds) is expected to have a positive integer value.");
        }

        public void Close()
        {
            lock (_stateLock)
            {
                if (DataCacheSingleton.IsInstanceSet)
                {
                    DataCacheSingleton.Instance.Terminate();
                }

                if (_timeSeriesDataProvider != null)
                {
                    _timeSeriesDataProvider.StateChanged -= _timeSeriesDataProvider_StateChanged;
                    ((IDisposable)_timeSeriesDataProvider).Dispose();
                    _providerPlugin.TimeSeriesProviderFactory.ReleaseTimeSeriesProvider(_timeSeriesDataProvider);
                    _timeSeriesDataProvider = null;
                }

                if (_searchProvider != null)
                {
                    _searchProvider.StateChanged -= _searchProvider_StateChanged;
                    _searchProvider.Close();
                    ((IDisposable)_searchProvider).Dispose();
                    _providerPlugin.SearchProviderFactory.ReleaseSearchProvider(_searchProvider);
                    _searchProvider = null;
                }

                if (_authorizationProvider != null)
                {
                    _authorizationProvider.StateChanged -= _authorizationProvider_StateChanged;
                    _authorizationProvider.NetworkStateChanged -= _authorizationProvider_NetworkStateChanged;
                    _authorizationProvider.Close();
                    ((IDisposable)_authorizationProvider).Dispose();
                    _providerPlugin.AuthorizationProviderFactory.ReleaseAuthorizationProvider(_authorizationProvider);
                    _authorizationProvider = null;
                }

                if (_realTimeProvider != null)
                {
                    _realTimeProvider.StateChanged -= _realTimeProvider_StateChanged;
                    _realTimeProvider.Close();
                    ((IDisposable)_realTimeProvider).Dispose();
                    _providerPlugin.RealTimeProviderFactory.ReleaseRealtimeProvider(_realTimeProvider);
                    _realTimeProvider = null;
                }

                _subscriptionService.SetTimeSeriesDataManagerState(DataManagerState.Closed);
                _subscriptionService.SetRealtimeDataManagerState(DataManagerState.Closed);
                _subscriptionService.SetSearchDataManagerState(DataManagerState.Closed);
                _currentDataProviderState = _currentRealTimeProviderState = _currentSearchProviderState = new DataManagerStateChangedArgs(DataManagerState.Initial);
                _currentAuthorizationProviderState = new DataProvider.AuthorizationStateChangedArgs(DataProvider.AuthorizationState.Initial);
                SetState(DataManagerState.Closed);
            }
        }

        #region IConnectionManager Members

        private void _authorizationProvider_StateChanged(object sender, DataProvider.AuthorizationStateChangedArgs e)
        {
            QueueEvent(new EventData(EventType.AuthorizationProvider, e, LoggerContext.GetContext()));
        }

        private void _authorizationProvider_NetworkStateChanged(object sender, IDataManagerNetworkStateChangedArgs e)
        {
            OnNetworkConnectivityStatusChanged(e);
        }

        private void _timeSeriesDataProvider_StateChanged(object sender, IDataManagerStateChangedArgs e)
        {
            QueueEvent(new EventData(EventType.DataProvider, e, LoggerContext.GetContext()));
        }

        private void _realTimeProvider_StateChanged(object sender, IDataManagerStateChangedArgs e)
        {
            QueueEvent(new EventData(EventType.RealTimeProvider, e, LoggerContext.GetContext()));
        }

        private void _searchProvider_StateChanged(object sender, IDataManagerStateChangedArgs e)
        {
            QueueEvent(new EventData(EventType.SearchProvider, e, LoggerContext.GetContext()));
        }

        private void QueueEvent(EventData eventData)
        {
            lock (_lockEvents)
            {
                _events.Add(eventData);
            }

            if (Interlocked.CompareExchange(ref _isProcessingCallbacks, 1, 0) == 0)
            {
                var task = new Task(() => ProcessEvents(null));
                task.ContinueWith(OnProcessEventsCompleted);

                task.Start();
            }
        }

        private void OnProcessEventsCompleted(Task task)
        {
            _isProcessingCallbacks = 0;
        }

        private void ProcessEvents(object state)
        {
            Debug.Assert((int)EventType.DataProvider == 0);
            Debug.Assert((int)EventType.AuthorizationProvider == 1);
            Debug.Assert((int)EventType.RealTimeProvider == 2);
            Debug.Assert((int)EventType.SearchProvider == 3);

            var operations = new Action<object>[]
            {
                data => OnDataProviderStateChanged((IDataManagerStateChangedArgs)data),
                data => OnAuthorizationProviderStateChanged((DataProvider.AuthorizationStateChangedArgs)data),
                data => OnRealTimeProviderStateChanged((IDataManagerStateChangedArgs)data),
                data => OnSearchProviderStateChanged((IDataManagerStateChangedArgs)data)
            };

            while (true)
            {
                EventData eventData;
                lock (_lockEvents)
                {
                    if (_events.Count == 0) break; // while loop

                    eventData = _events[0];
                    _events.RemoveAt(0);
                }

                if (eventData.LoggerContext != null) LoggerContext.SetContext(eventData.LoggerContext);

                if (eventData.EventType == EventType.DataProvider || eventData.EventType == EventType.AuthorizationProvider || eventData.EventType == EventType.RealTimeProvider || eventData.EventType == EventType.SearchProvider)
                {
                    operations[(int)eventData.EventType](eventData.Data);

                    if (_dataProviderException != null)
                    lock (_stateLock)
                    {
                        if (_timeSeriesDataProvider != null)
                        {
                            _timeSeriesDataProvider.StateChanged -= _timeSeriesDataProvider_StateChanged;
                            ((IDisposable)_timeSeriesDataProvider).Dispose();
                            _timeSeriesDataProvider = null;
                        }

                        if (_realTimeProvider != null)
                        {
                            _realTimeProvider.StateChanged -= _realTimeProvider_StateChanged;
                            _realTimeProvider.Close();
                            ((IDisposable)_realTimeProvider).Dispose();
                            _realTimeProvider = null;
                        }

                        if (_searchProvider != null)
                        {
                            _searchProvider.StateChanged -= _searchProvider_StateChanged;
                            _searchProvider.Close();
                            ((IDisposable)_searchProvider).Dispose();
                            _searchProvider = null;
                        }

                        if (_authorizationProvider != null)
                        {
                            _authorizationProvider.StateChanged -= _authorizationProvider_StateChanged;
                            _authorizationProvider.NetworkStateChanged -= _authorizationProvider_NetworkStateChanged;
                            _authorizationProvider.Close();
                            ((IDisposable)_authorizationProvider).Dispose();
                            _authorizationProvider = null;
                        }
                    }
                }
                else
                {
                    throw new NotImplementedException($"Unexpected enumeration value '{eventData.EventType}' in '{typeof(EventType).Name}'!'");
                }
            }
        }

        private void OnAuthorizationProviderStateChanged(DataProvider.AuthorizationStateChangedArgs e)
        {
            Interlocked.Exchange(ref _currentAuthorizationProviderState, e);

            ProgressState();

            _asyncOp.Post(state => ProcessStateChanged(), e);
        }

        private void OnDataProviderStateChanged(IDataManagerStateChangedArgs e)
        {
            Interlocked.Exchange(ref _currentDataProviderState, e);
            _subscriptionService.SetTimeSeriesDataManagerState(e.State);

            ProgressState();

            _asyncOp.Post(state => ProcessStateChanged(), e);
        }

        private void OnRealTimeProviderStateChanged(IDataManagerStateChangedArgs e)
        {
            Interlocked.Exchange(ref _currentRealTimeProviderState, e);
            _subscriptionService.SetRealtimeDataManagerState(e.State);

            ProgressState();

            _asyncOp.Post(state => ProcessStateChanged(), e);
        }

        private void OnSearchProviderStateChanged(IDataManagerStateChangedArgs e)
        {
            Interlocked.Exchange(ref _currentSearchProviderState, e);
            _subscriptionService.SetSearchDataManagerState(e.State);

            ProgressState();

            _asyncOp.Post(state => ProcessStateChanged(), e);
        }

        private void ProgressState()
        {
            DataProvider.AuthorizationStateChangedArgs data = _currentAuthorizationProviderState;

            lock (_stateLock)
            {
                switch (data.State)
                {
                    case DataProvider.AuthorizationState.Error:
                        SetState(DataManagerState.Error, data.Exception);
                        break;

                    case DataProvider.AuthorizationState.Initial:
                        SetState(DataManagerState.Initial);
                        break;

                    case DataProvider.AuthorizationState.LoggedIn:
                        DataManagerState realTimeProviderState = _currentRealTimeProviderState.State;

                        switch (realTimeProviderState)
                        {
                            case DataManagerState.Connected:
                            case DataManagerState.Ready:
                                SubscriptionState subscriptionServiceState = _subscriptionService.State;
                                if (subscriptionServiceState != SubscriptionState.Initial)
                                {
                                    SetState(ConvertToDataManagerState(subscriptionServiceState));
                                }
                                else
                                {
                                    SetState(DataManagerState.Ready);
                                }
                                break;

                            case DataManagerState.Error:
                                SetState(DataManagerState.Ready);
                                break;

                            case DataManagerState.Initial:
                            case DataManagerState.Resume:
                                SetState(DataManagerState.Ready);
                                break;

                            default:
                                SetState(realTimeProviderState);
                                break;
                        }
                        break;

                    case DataProvider.AuthorizationState.LoggedOut:
                        SetState(DataManagerState.Ready);
                        break;

                    case DataProvider.AuthorizationState.Authenticated:
                    case DataProvider.AuthorizationState.TemporairyDisconnect:
                        SetState(ConvertToDataManagerState(data.State));
                        break;

                    default:
                        SetState(ConvertToDataManagerState(data.State));
                        break;
                }
            }
        }

        private DataManagerState ConvertToDataManagerState(SubscriptionState subscriptionState)
        {
            switch (subscriptionState)
            {
                case SubscriptionState.Error:
                    return DataManagerState.Error;
                case SubscriptionState.Initial:
                    return DataManagerState.Initial;
                case SubscriptionState.Ready:
                    return DataManagerState.Ready;
                case SubscriptionState.Pause:
                    return DataManagerState.Pause;
                case SubscriptionState.Resume:
                    return DataManagerState.Resume;
                default:
                    return DataManagerState.Ready;
            }
        }

        private DataManagerState ConvertToDataManagerState(DataProvider.AuthorizationState authorizationState)
        {
            switch (authorizationState)
            {
                case DataProvider.AuthorizationState.Error:
                    return DataManagerState.Error;
                case DataProvider.AuthorizationState.Initial:
                    return DataManagerState.Initial;
                case DataProvider.AuthorizationState.Authenticated:
                    return DataManagerState.Pause;
                case DataProvider.AuthorizationState.LoggedIn:
                    return DataManagerState.Resume;
                case DataProvider.AuthorizationState.LoggedOut:
                    return DataManagerState.Ready;
                case DataProvider.AuthorizationState.TemporairyDisconnect:
                    return DataManagerState.Retry;
            }

            throw new NotImplementedException("Unexpected state value: " + authorizationState);
        }

        private void OnStateChanged(DataManagerStateChangedArgs e)
        {
            StateChanged?.Invoke(this, e);
        }

        #endregion

        #region StateChanged

        public event DataManagerStateChangedEventHandler StateChanged;

        #endregion

        #region Get/Set State

        private void SetState(DataManagerState state, IDataAccessException exception = null)
        {
            if (state != _state)
            {
                _state = state;

                _dataProviderException = state != DataManagerState.Error ? null : (exception == null ? new DataAccessException("Data API instance is in error state, hoever no exception was provided. Please contact software vendor.") : exception);

                _sendEvents = state != DataManagerState.Error && state != DataManagerState.Initial;
            }
        }

        #endregion

        public DataManagerState State { get { return _state; } }

        private void ProcessStateChanged()
        {
            if (!_sendEvents)
            {
                return;
            }

            OnStateChanged(new DataManagerStateChangedArgs(_state, _dataProviderException));
        }

        public IDataAccessException DataProviderException
        {
            get { return _dataProviderException; }
        }

        public ZenraNix.DataAPI.ISnapshotService SnapshotService { get { return _snapshotServiceLogger; } }

        public ZenraNix.DataAPI.ISubscriptionService SubscriptionService
        {
            get
            {
                return _subscriptionService;
            }
        }

        public event DataManagerNetworkStateChangedEventHandler NetworkConnectivityStateChanged;

        private void OnNetworkConnectivityStatusChanged(IDataManagerNetworkStateChangedArgs e)
        {
            NetworkConnectivityStateChanged?.Invoke(this, e);
        }

        #endregion

        private class EventData
        {
            public EventData(EventType eventType, object data, object loggerContext)
            {
                EventType = eventType;
                Data = data;
                LoggerContext = loggerContext;
            }

            public EventType EventType { get; private set; }
            public object Data { get; private set; }
            public object LoggerContext { get; private set; }
        }

        private enum EventType
        {
            DataProvider,
            AuthorizationProvider,
            RealTimeProvider,
            SearchProvider
        }
    }
}
