/*
 * Opens and closes the one TSI6 connection that other subscriptions are built on. MakeTSIRequest
 * activates an activation context, loads the native TSI6 library and builds connect info from the
 * configuration XML taken from the Eikon bus. It then connects with the shared callback. On
 * success it can turn on partial-failure notices, and it sends a ConnectionData that carries the
 * new connection id. Native CONNECTING and CONNECTED messages then move the subscription state to
 * Loading and Connected. CloseTSIRequest closes that connection id, resets it to zero and marks
 * the subscription Closed.
 */
using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;
using ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.ModuleActivation;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.Configuration;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
using System;
using System.Xml;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class ConnectionSubscriptionTSI : SubscriptionTSIBase<object, IConnectionDataLoadEventArgs>, IConnectionSubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(ConnectionSubscriptionTSI));
        private ITSIConfiguration _configuration = null;
        private IEikonBusConsumer _eikonBusConsumer = null;
        /// <summary>
        /// Sent as the Client name in the connect info.
        /// </summary>
        private readonly string _applicationId;
        /// <summary>
        /// Decides whether UpdateConfiguration writes "true" or "false" into the
        /// REALTIME_CONTINUATION_FOR_DELAYED_INSTRUMENT node.
        /// </summary>
        private readonly bool _enableUpdatesOnDelayedSymbols;
        public ConnectionSubscriptionTSI(string applicationId, bool enableUpdatesOnDelayedSymbols, IEikonBusConsumer eikonBusConsumer)
        {
            _applicationId = applicationId;
            _enableUpdatesOnDelayedSymbols = enableUpdatesOnDelayedSymbols;
            _eikonBusConsumer = eikonBusConsumer;
        }

        /// <summary>
        /// The configuration is rebuilt on each call, so the out-of-process flag and the XML hold
        /// the Eikon bus values at connect time.
        /// </summary>
        protected override TSI_RESULT MakeTSIRequest(object request)
        {
            var activationContext = new ActivationContextEikon();
            // The out-of-process flag is read from the bus here and read again inside
            // LoadTSINativeLibrary.
            _configuration = new TSIConfigurationEikon(_eikonBusConsumer, IsOutOfProcessTSIEnabled());

            TSI_RESULT resultCode = TSI_RESULT.OK;
            try
            {
                // The context stays active while the native library loads and the connection is
                // made. The finally block deactivates and disposes it even when loading throws.
                activationContext.Activate();
                LoadTSINativeLibrary();
                TSI_CONNECTINFOXML connectInfo = null;
                // With empty XML, connectInfo stays null and Connect receives null. The ?. in the
                // two log calls keeps logging from failing in that case.
                if (!string.IsNullOrEmpty(_configuration.TSIXml))
                {
                    connectInfo = new TSI_CONNECTINFOXML();
                    connectInfo.Client = _applicationId;
                    connectInfo.ClientId = "";
                    connectInfo.Configuration = UpdateConfiguration(_configuration.TSIXml);
                }
                _logger.InfoFormat("Connecting to TSI6. Client={0}", connectInfo?.Client);
                _logger.DebugFormat("Configuration{0}{1}", Environment.NewLine, connectInfo?.Configuration);

                TSI_ICONNECTXML iConnect;
                TSI6Module.QueryInterface(out iConnect);
                resultCode = iConnect.Connect(_tsiCallback, out _connectionId, connectInfo, IntPtr.Zero);
            }
            finally
            {
                activationContext.Deactivate();
                activationContext.Dispose();
            }

            // Copied only after Connect returns; OnTSICallbackHandler changes state only while
            // _requestId is non-zero.
            _requestId = this._connectionId;

            if (resultCode == TSI_RESULT.OK)
            {
                // Partial-failure notices are asked for only when the configuration enables them
                // and the module returns the interface.
                if (_configuration.EnablePartialDataNotifications)
                {
                    TSI_IPARTIALFAILURE iPartialFailure;
                    TSI6Module.QueryInterface(out iPartialFailure);
                    if (iPartialFailure != null)
                        iPartialFailure.NotifyPartialFailure(_connectionId, true);
                }

                // Sent only after a successful connect; the connection id inside it is what later
                // subscriptions are built from.
                SendData(new ConnectionData(_connectionId));
            }

            return resultCode;
        }

        protected override TSI_RESULT CloseTSIRequest()
        {
            TSI_ICONNECTXML iConnect;
            TSI6Module.QueryInterface(out iConnect);
            // The id from MakeTSIRequest is closed and then zeroed. The subscription is marked
            // Closed whatever result Close returns.
            var result = iConnect.Close(_connectionId);

            _connectionId = 0;
            SetState(SubscriptionState.Closed);

            return result;
        }

        /// <summary>
        /// Only CONNECTING and CONNECTED affect state; any other message is only logged at debug
        /// level.
        /// </summary>
        protected override void OnTSICallbackHandler(uint requestID, TSI_MSG msg, TSI_RESULT status, IntPtr ipData, IntPtr tag)
        {

            switch (msg)
            {
                case TSI_MSG.CONNECTED:
                    _logger.Debug("Received CONNECTED.");
                    if (_requestId != 0)
                        SetState(SubscriptionState.Connected);
                    break;
                case TSI_MSG.CONNECTING:
                    _logger.Debug("Received CONNECTING.");
                    if (_requestId != 0)
                        SetState(SubscriptionState.Loading);
                    break;
                default:
                    _logger.DebugFormat("Received unknown msg={0}.", msg);
                    break;
            }
        }

        /// <summary>
        /// An unhandled exception from the data thread queue becomes an UnexpectedError
        /// DataAccessException passed to SetState, using the inner exception's message.
        /// </summary>
        public void OnDataThreadQueueExceptionOccurred(object sender, ThreadQueueExceptionEventArgs e)
        {
            this.SetState(new DataAccessException("Unhandled exception on DataAPI thread",
                e.Exception, DataAccessErrorType.UnexpectedError, e.Exception.Message));
        }

        private void SendData(IConnectionData connectionData)
        {
            this.SendData(new ConnectionDataLoadEventArgs(connectionData));
        }

        private bool IsOutOfProcessTSIEnabled()
        {
            // A missing property (null) counts as disabled.
            var isOutOfProcessTSIEnabled = _eikonBusConsumer.GetVersionPropertyBoolValue("ZENRANIX.TSI6.OOP");
            return isOutOfProcessTSIEnabled.HasValue && isOutOfProcessTSIEnabled.Value;
        }

        private void LoadTSINativeLibrary()
        {
            string tsiLibraryFullName = null;
            // tsiLibraryFullName stays null unless this setting is non-empty and out-of-process is
            // enabled; in that case null is what goes to Load.
            var localTsiLibraryFullName = _eikonBusConsumer.GetSettingStringValue("KOBRA.APPLICATION.TSI6.FULLPATHNAME", "TSI6.DLL");
            if (!string.IsNullOrEmpty(localTsiLibraryFullName) && IsOutOfProcessTSIEnabled())
            {
                tsiLibraryFullName = localTsiLibraryFullName;
            }

            // A false result is logged and thrown as an exception; MakeTSIRequest's finally block
            // still deactivates the context.
            if (TSI6Module.Load(tsiLibraryFullName))
            {
                _logger.Info("TSI6.DLL initialized successfully");
                return;
            }
            _logger.Error("TSI6.DLL failed to initialize.");
            throw new Exception("Failed to initialize TSI6.DLL");
        }

        private void DisposeTSINativeLibrary()
        {
            TSI6Module.Unload();
            _logger.Info("TSI6.DLL is disposed");
        }

        protected override string SubscriptionName { get { return "Connection"; } }

        protected override ILogger Logger { get { return _logger; } }

        /// <summary>
        /// Parses the XML and sets the first child of the delayed-instrument node to "true" or
        /// "false" from _enableUpdatesOnDelayedSymbols. It returns the whole document
        /// re-serialized. For example, with the flag false, a node holding "true" comes back
        /// holding "false".
        /// </summary>
        private string UpdateConfiguration(string tsiXml)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(tsiXml);
            XmlNode node = xmlDoc.SelectSingleNode("/TSI/BLENDER/REALTIME_CONTINUATION_FOR_DELAYED_INSTRUMENT");
            if (node != null)
            {
                if (_enableUpdatesOnDelayedSymbols)
                {
                    node.FirstChild.Value = "true";
                }
                else
                {
                    node.FirstChild.Value = "false";
                }
            }
            else
            {
                // A missing node only logs a warning; the XML is still returned, re-serialized and
                // otherwise unchanged.
                _logger.Warn("Unable to locate /TSI/BLENDER/REALTIME_CONTINUATION_FOR_DELAYED_INSTRUMENT node");
            }

            return xmlDoc.OuterXml;
        }
    }
}
