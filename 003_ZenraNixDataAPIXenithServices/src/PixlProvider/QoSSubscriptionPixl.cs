using ZenraNix.ApplicationFramework;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;
using System;

using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    class QoSSubscriptionPixl : SubscriptionPixl<IQoSRequest, IQoSDataLoadEventArgs>, IQoSSubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerManager.CreateLogger<QoSSubscriptionPixl>();
        private readonly ISession _pixlSession;
        IQoSSubscription _subscription;

        public QoSSubscriptionPixl(ISession pixlSession)
        {
            _pixlSession = pixlSession;
        }

        protected override void MakePixlRequest(IQoSRequest request)
        {
            if (_logger.IsDebug)
            {
                _logger.Debug("Making subscribe to Qos for: " + request.Ric);
            }
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                QoSSubscriptionRequest pixlSubRequest = new QoSSubscriptionRequest(Guid.NewGuid().ToString(), request.Ric, _pixlSession);
                _subscription = _pixlSession.MakeSubscription(pixlSubRequest);
                WireEvents(true);
                _subscription.Subscribe();
                if (_logger.IsDebug)
                {
                    _logger.Debug("Making request for Qos: " + request.Ric + "- TransId: " + transaction);
                }
            }
        }

        protected override void OnClose()
        {
            using (_logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                WireEvents(false);
                _subscription.Close();
            }
        }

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

        void _subscription_SubscriptionStatus(object sender, SubscriptionStatusEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    if (_logger.IsDebug)
                    {
                        _logger.Debug("Pixl Status getting Qos. Status: " + e.Status.StatusDescription + " - Ric: " + Request.Ric);
                    }

                    try
                    {
                        switch (e.Status.State)
                        {
                            case SubscriptionStatusInfo.Closed:
                                HandleClosedStatus(e.Status.State, e.Status.StatusDescription);
                                break;
                            case SubscriptionStatusInfo.Down:
                                SetStatus(DataStatus.Unavailable);
                                break;

                            case SubscriptionStatusInfo.Up:
                                SetStatus(DataStatus.Available);
                                break;
                            default:
                                throw new Exception(String.Format("Subscription State: {0} not implemented for Symbol {1}", e.Status.State, Request.Ric));
                        }
                    }
                    catch (Exception x)
                    {
                        SetState(new DataAccessException("Error subscription to Quote", x, DataAccessErrorType.CreateSubscriptionFailed, x.Message));
                    }
                });

            }
                
        }

        private void HandleClosedStatus(SubscriptionStatusInfo subscriptionStatusInfo, string statusText)
        {
            switch (State)
            {
                case SubscriptionState.Subscribed:
                    SetState(DataAPI.Common.SubscriptionState.Finished);
                    break;
                case SubscriptionState.Subscribing:
                    var dataAccessException = new DataAccessException(String.Format("Error Getting Qos for Code: {0}", statusText??string.Empty), null, DataAccessErrorType.QosRequestFailed, string.Empty);
                    SetState(dataAccessException);
                    Close();
                    break;
                default:
                    throw new Exception(String.Format("Subscription State: {0} not implemented for Symbol {1}", subscriptionStatusInfo, Request.Ric));
            }
        }

        void _subscription_SubscriptionData(object sender, QoSDataEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    try
                    {
                        if (_logger.IsDebug)
                        {
                            _logger.Debug("Receiving Qos from service: " + e.QoS.RIC);
                        }
                        QoSDataLoadEventArgs quoteDataLoadEventArgs = QoSCreator.Create(Request, e.QoS, Logger);
                        if (_logger.IsDebug)
                        {
                            _logger.Debug("Sending Qos: " + e.QoS.RIC);
                        }
                        SendData(quoteDataLoadEventArgs);
                        if (_logger.IsDebug)
                        {
                            _logger.Debug("Sending Qos: " + e.QoS.RIC);
                        }
                        // The following logic is for supporting interactivity when going through the IntroDemo
                        if( quoteDataLoadEventArgs.Status == DataStatus.PendingClosure )
                        {
                            SetState(DataAPI.Common.SubscriptionState.Finished);
                        }
                        else
                            SetState(SubscriptionState.Subscribed);
                    }
                    catch (Exception x)
                    {
                        SetState(new DataAccessException("Error getting QoS details", x, DataAccessErrorType.CreateSubscriptionFailed, x.Message));
                    }
                });

            }
                
        }

        private void CloseNoSetState()
        {
            using (_logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                WireEvents(false);
                _subscription.Close();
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
