/*
 * Subscribes to quality-of-service data for one symbol on the shared session and feeds it to the
 * base class. MakePixlRequest creates the QoS subscription, attaches the data and status handlers,
 * then subscribes with a GUID-identified request. Each data event is converted by QoSCreator, sent
 * on, and then sets the subscription Closed or Connected according to the converted status. Status
 * events map Stale and Ok to data status and route Closed through HandleClosedStatus, which
 * decides between a normal close and an InvalidSymbol error.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;
using System;

using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    class QoSSubscriptionPixl : SubscriptionPixl<IQoSRequest, IQoSDataLoadEventArgs>, IQoSSubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(QoSSubscriptionPixl));
        private readonly ISession _pixlSession;
        /// <summary>
        /// Created in MakePixlRequest; WireEvents, OnClose and CloseNoSetState all use it.
        /// </summary>
        PIXL.IQoSSubscription _subscription;

        public QoSSubscriptionPixl(ISession pixlSession)
        {
            _pixlSession = pixlSession;
        }

        protected override void MakePixlRequest(IQoSRequest request)
        {
            if (_logger.IsDebugEnabled)
            {
                _logger.Debug("Making subscribe to Qos for: " + request.Symbol);
            }
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                // The GUID string gives the request a distinct id; the session is passed along
                // with the symbol.
                QoSSubscriptionRequest pixlSubRequest = new QoSSubscriptionRequest(Guid.NewGuid().ToString(), request.Symbol, _pixlSession);
                _subscription = _pixlSession.CreateQoSSubscription();
                // Handlers are attached before Subscribe so early events reach them.
                WireEvents(true);
                _subscription.Subscribe(pixlSubRequest);
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug("Making request for Qos: " + request.Symbol + "- TransId: " + transaction);
                }
            }
        }

        /// <summary>
        /// Detaches both handlers first, then unsubscribes, so nothing raised by the unsubscribe
        /// reaches them.
        /// </summary>
        protected override void OnClose()
        {
            using (_logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                WireEvents(false);
                _subscription.Unsubscribe();
            }
        }

        /// <summary>
        /// Adds or removes the same two handlers; removing with a new delegate instance matches
        /// because delegate equality compares target and method.
        /// </summary>
        private void WireEvents(bool isConecting)
        {
            if (isConecting)
            {
                _subscription.SubscriptionData += new EventHandler<QoSDataEventArgs>(_subscription_SubscriptionData);
                _subscription.SubscriptionStatus += new EventHandler<SubscriptionStatusEventArgs>(_subscription_SubscriptionStatus);
            }
            else
            {
                _subscription.SubscriptionData -= new EventHandler<QoSDataEventArgs>(_subscription_SubscriptionData);
                _subscription.SubscriptionStatus -= new EventHandler<SubscriptionStatusEventArgs>(_subscription_SubscriptionStatus);
            }
        }

        /// <summary>
        /// A status other than Closed, Stale or Ok throws inside the try and is caught, so it ends
        /// as an UnexpectedError state, as do exceptions from HandleClosedStatus.
        /// </summary>
        void _subscription_SubscriptionStatus(object sender, SubscriptionStatusEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug("Pixl Status getting Qos. Status: " + e.StatusText + " - Ric: " + Request.Symbol);
                    }

                    try
                    {
                        switch (e.Status)
                        {
                            case SubscriptionStatus.Closed:
                                HandleClosedStatus(e.Status, e.StatusText);
                                break;
                            case SubscriptionStatus.Stale:
                                SetStatus(DataStatus.Stale);
                                break;

                            case SubscriptionStatus.Ok:
                                SetStatus(DataStatus.Live);
                                break;
                            default:
                                throw new Exception(String.Format("Subscription State: {0} not implemented for Symbol {1}", e.Status, Request.Symbol));
                        }
                    }
                    catch (Exception x)
                    {
                        SetState(new DataAccessException("Error subscription to Quote", x, DataAccessErrorType.UnexpectedError, x.Message));
                    }
                });

            }
                
        }

        /// <summary>
        /// Closed while Connected is an ordinary end. Closed while Requesting means no data ever
        /// arrived, so it is reported as InvalidSymbol, using the status text or an empty string
        /// when null, and the subscription is closed. Closed in any other state, for example
        /// Initial, throws and the status handler turns it into an UnexpectedError.
        /// </summary>
        private void HandleClosedStatus(SubscriptionStatus subscriptionStatus, string statusText)
        {
            switch (State)
            {
                case SubscriptionState.Connected:
                    SetState(SubscriptionState.Closed);
                    break;
                case SubscriptionState.Requesting:
                    var dataAccessException = new DataAccessException(String.Format("Error Getting Qos for Code: {0}", statusText??string.Empty), null, DataAccessErrorType.InvalidSymbol, string.Empty);
                    SetState(dataAccessException);
                    Close();
                    break;
                default:
                    throw new Exception(String.Format("Subscription State: {0} not implemented for Symbol {1}", subscriptionStatus, Request.Symbol));
            }
        }

        /// <summary>
        /// Each update is converted with the stored Request and the base Logger, sent, and then
        /// used to set the state: a converted status of Closed closes the subscription state, and
        /// anything else re-reports Connected on every update.
        /// </summary>
        void _subscription_SubscriptionData(object sender, QoSDataEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    try
                    {
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug("Receiving Qos from service: " + e.QoS.RIC);
                        }
                        QoSDataLoadEventArgs qosDataLoadEventArgs = QoSCreator.Create(Request, e.QoS, Logger);
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug("Sending Qos: " + e.QoS.RIC);
                        }
                        SendData(qosDataLoadEventArgs);
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug("Sending Qos: " + e.QoS.RIC);
                        }
                        // The following logic is for supporting interactivity when going through the IntroDemo
                        if( qosDataLoadEventArgs.Status == DataStatus.Closed )
                        {
                            SetState(SubscriptionState.Closed);
                        }
                        else
                            SetState(SubscriptionState.Connected);
                    }
                    catch (Exception x)
                    {
                        // Failures in conversion or sending become an UnexpectedError state
                        // instead of escaping to the event source.
                        SetState(new DataAccessException("Error getting QoS details", x, DataAccessErrorType.UnexpectedError, x.Message));
                    }
                });

            }
                
        }

        /// <summary>
        /// Performs the same unwiring and unsubscribe as OnClose, under its own logger transaction.
        /// </summary>
        private void CloseNoSetState()
        {
            using (_logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                WireEvents(false);
                _subscription.Unsubscribe();
            }
        }

        protected override ILogger Logger
        {
            get
            {
                return _logger;
            }
        }
    }
}
