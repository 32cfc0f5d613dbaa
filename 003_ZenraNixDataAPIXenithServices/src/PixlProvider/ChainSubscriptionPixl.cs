using ZenraNix.ApplicationFramework;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;
using System;
using System.Linq;

using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    class ChainSubscriptionPixl : SubscriptionPixl<IChainRequest, IChainDataLoadEventArgs>, IChainSubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerManager.CreateLogger<ChainSubscriptionPixl>();
        private readonly ISession _pixlSession;
        IChainSubscription _subscription;

        public ChainSubscriptionPixl(ISession pixlSession)
        {
            _pixlSession = pixlSession;
        }

        protected override void MakePixlRequest(IChainRequest request)
        {
            if (_logger.IsDebug)
            {
                _logger.Debug("Making subscribe to Chain for: " + request.Ric);
            }
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ChainSubscriptionRequest pixlSubRequest = new ChainSubscriptionRequest(Guid.NewGuid().ToString(), request.Ric, _pixlSession);
                _subscription = _pixlSession.MakeSubscription(pixlSubRequest);
                WireEvents(true);
                _subscription.Subscribe();
                if (_logger.IsDebug)
                {
                    _logger.Debug("Making request for: " + request.Ric + "- TransId: " + transaction);
                }
            }
        }

        private void WireEvents(bool connecting)
        {
            if (connecting)
            {
                _subscription.ChainComplete += new EventHandler<EventArgs>(_subscription_ChainComplete);
                _subscription.SubscriptionError += new EventHandler<ChainErrorEventArgs>(_subscription_SubscriptionError);
                _subscription.SubscriptionStatus += new EventHandler<SubscriptionStatusEventArgs>(_subscription_SubscriptionStatus);
                _subscription.ChainItemUpdated += new EventHandler<ChainItemEventArgs>(_subscription_ChainItemUpdated);
            }
            else
            {
                _subscription.ChainComplete -= new EventHandler<EventArgs>(_subscription_ChainComplete);
                _subscription.SubscriptionError -= new EventHandler<ChainErrorEventArgs>(_subscription_SubscriptionError);
                _subscription.SubscriptionStatus -= new EventHandler<SubscriptionStatusEventArgs>(_subscription_SubscriptionStatus);
                _subscription.ChainItemUpdated -= new EventHandler<ChainItemEventArgs>(_subscription_ChainItemUpdated);
            }
        }

        void _subscription_ChainItemUpdated(object sender, ChainItemEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    try
                    {
                        ChainDataLoadEventArgs chainDataLoadEventArgs = ChainCreator.Create(Request, e.Chain);
                        if (_logger.IsDebug)
                        {
                            _logger.Debug("Getting Chain: " + e.Chain);
                        }
                        SendData(chainDataLoadEventArgs);
                        if (_logger.IsDebug)
                        {
                            _logger.Debug("Sending Chain: " + e.Chain);
                        }
                    }
                    catch (Exception x)
                    {
                        SetState(new DataAccessException("Error Processing Chain", x, DataAccessErrorType.CreateSubscriptionFailed, x.Message));
                    }
                });

            }
                
        }

        void _subscription_ChainComplete(object sender, EventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    try
                    {
                        if (_logger.IsDebug)
                        {
                            _logger.Debug("Chain from service completed. Ric: " + Request.Ric);
                        }
                        SetState(SubscriptionState.Subscribed);
                    }
                    catch (Exception x)
                    {
                        SetState(new DataAccessException("Error Processing Chain", x, DataAccessErrorType.CreateSubscriptionFailed, x.Message));
                    }
                });

            }
                
        }

        void _subscription_SubscriptionError(object sender, ChainErrorEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    try
                    {
                        if (_logger.IsDebug)
                        {
                            _logger.Debug("Pixl Error getting chain. Errors: "+e.Errors.SingleOrDefault()+ " - Ric: " + Request.Ric);
                        }

                        if (e.Errors.FirstOrDefault() != null && e.Errors.FirstOrDefault().ErrorText != null && e.Errors.FirstOrDefault().ErrorText.ErrorMessage != null && e.Errors.FirstOrDefault().ErrorText.ErrorMessage == "The requested Item is not available.")
                        {
                            var dataAccessException = new DataAccessException(String.Format("Error Getting chain for Code: {0}", e.Errors.FirstOrDefault().ErrorText.ErrorMessage), null, DataAccessErrorType.ChainRequestFailed, string.Empty);
                            SetState((dataAccessException));
                            Close();
                        }
                    }
                    catch (Exception x)
                    {
                        SetState(new DataAccessException("Error Getting chain", x, DataAccessErrorType.CreateSubscriptionFailed, x.Message));
                    }
                });

            }
        }

        void _subscription_SubscriptionStatus(object sender, SubscriptionStatusEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {

                    if (_logger.IsDebug)
                    {
                        _logger.Debug("Pixl Status getting chain. Status: " + e.Status.StatusDescription + " - Ric: " + Request.Ric);
                    }

                    try
                    {
                        switch (e.Status.State)
                        {
                            case SubscriptionStatusInfo.Closed:
                                if (State == SubscriptionState.Subscribed)
                                {
                                    SetState(SubscriptionState.Finished);
                                }
                                else
                                {
                                    var dataAccessException = new DataAccessException(String.Format("Error Getting chain for Code: {0}", e.Status.StatusDescription), null, DataAccessErrorType.ChainRequestFailed, e.Status.StatusDescription??string.Empty);
                                    SetState((dataAccessException));
                                    Close();
                                }
                                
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
                        SetState(new DataAccessException("Error subscription to chain", x, DataAccessErrorType.CreateSubscriptionFailed, x.Message));
                    }
                });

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

        protected override ILogger Logger
        {
            get
            {
                return _logger;
            }
        }
    }
}
