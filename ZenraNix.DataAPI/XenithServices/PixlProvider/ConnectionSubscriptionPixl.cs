/*
 * Opens the session that the quote, chain and QoS subscriptions share and reports its health.
 * MakePixlRequest picks a file-backed or native client from configuration, creates a named
 * session, attaches the session handlers, initialises the data thread dispatcher, routes
 * data-queue exceptions into SetState and finally connects. A session Up event marks the data Live
 * and the subscription Connected; Down marks it Stale. OnClose closes the session and resets the
 * queueing manager.
 */
using ZenraNix.DataAPI.Common;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;
using ZenraNix.DataAPI.XenithServices.Common;
using System;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    class ConnectionSubscriptionPixl : SubscriptionPixl<object, IConnectionDataLoadEventArgs>, IConnectionSubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(ConnectionSubscriptionPixl));
        private IPixlClient _pixlClient;
        /// <summary>
        /// Exposed through Session; ServiceLocator hands it to each quote, chain and QoS
        /// subscription it creates.
        /// </summary>
        private ISession _pixlSession;
        private const string SESSION_NAME = "DataAPISession";
        private const string SESSION_TYPE = "RFA";

        public ConnectionSubscriptionPixl()
        {
        }

        /// <summary>
        /// The request argument is not read; RealTimeProvider.Connect passes null.
        /// </summary>
        protected override void MakePixlRequest(object request)
        {
            _logger.Debug("Initializing Pixl Client and opening session");

            LoadPixlClient();
            _pixlSession = _pixlClient.CreateSession(SESSION_NAME, SESSION_TYPE);
            if (_logger.IsDebugEnabled)
            {
                if (_pixlSession != null)
                    _logger.Debug("Session Retrieved");
                else
                    _logger.Debug("Session Connection failed");
            }
            // Handlers and the exception hook are in place before Connect so the Up event that
            // follows a successful connect is seen.
            WireEvents(true);
            DataThreadDispatcher.Initialize();
            DataQueueingManager.Instance.ExceptionOccurred += new EventHandler<ThreadQueueExceptionEventArgs>(this.OnDataThreadExceptionOccurred);
            _pixlSession.Connect();
        }

        protected override void OnClose()
        {
            if (Session != null)
            {
                Session.Close();
            }
            DataQueueingManager.Instance.Reset(true);

        }

        /// <summary>
        /// An exception raised on the data thread queue becomes this subscription's error state.
        /// </summary>
        internal void OnDataThreadExceptionOccurred(object sender, ThreadQueueExceptionEventArgs e)
        {
            SetState(e.Exception);
        }

        public ISession Session
        {
            get { return _pixlSession; }
        }

        private void WireEvents(bool isConnecting)
        {
            if (isConnecting)
            {
                Session.SessionInfo += pixlSession_SessionInfo;
                Session.ServiceInfo += pixlSession_ServiceInfo;
            }
            else
            {
                Session.SessionInfo -= pixlSession_SessionInfo;
                Session.ServiceInfo -= pixlSession_ServiceInfo;
            }
        }

        void pixlSession_ServiceInfo(object sender, ServiceInfoEventArgs e)
        {
            ExecuteUnderLoggerContext(() => {
                _logger.Debug("ServiceInfo Session Event triggered - Service " + e.ServiceName + " - Status: " + e.Info.ToString());
            });
        }

        /// <summary>
        /// Only Down and Up are acted on; other SessionInfo values just log. Up sets Live before
        /// Connected.
        /// </summary>
        void pixlSession_SessionInfo(object sender, SessionInfoEventArgs e)
        {
            ExecuteUnderLoggerContext(() => { 
                _logger.Debug("Session Event triggered"); 

                switch (e.Info)
                {
                    case SessionInfo.Down:
                        SetStatus(DataStatus.Stale);
                        break;
                    case SessionInfo.Up:
                        SetStatus(DataStatus.Live);
                        SetState(SubscriptionState.Connected);
                        break;
                }
            });
        }

        protected override ILogger Logger
        {
            get { return _logger; }
        }

        /// <summary>
        /// Configuration.UseFileSubscription chooses between PixlClientFile and the native client;
        /// both are taken from their Instance properties.
        /// </summary>
        private void LoadPixlClient()
        {
            if (ZenraNix.DataAPI.Common.Configuration.UseFileSubscription())
            {
                _pixlClient = PixlClientFile.Instance;
            }
            else
            {
                _pixlClient = Native.Pixl.PixlClient.Instance;
            }
        }
    }
}
