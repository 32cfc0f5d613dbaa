using ZenraNix.ApplicationFramework;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;
using System;

using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    class QuoteSubscriptionPixl : SubscriptionPixl<IQuoteRequest, IQuoteDataLoadEventArgs>, IQuoteSubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerManager.CreateLogger<QuoteSubscriptionPixl>();
        private readonly ISession _pixlSession;
        ISubscription _subscription;

        public QuoteSubscriptionPixl(ISession pixlSession)
        {
            _pixlSession = pixlSession;
        }

        protected override void MakePixlRequest(IQuoteRequest request)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                if (_logger.IsDebug)
                {
                    _logger.Debug("Making subscribe with PIXL to Quote for: " + request.Ric);
                }
                QuoteSubscriptionRequest pixlSubRequest = new QuoteSubscriptionRequest(Guid.NewGuid().ToString(), request.Ric, _pixlSession);
                _subscription = _pixlSession.MakeSubscription(pixlSubRequest);
                WireEvents(true);

                _subscription.Subscribe();
                if (_logger.IsDebug)
                {
                    _logger.Debug("Making request for Quote: " + request.Ric + "- TransId: " + transaction);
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

        private void _subscription_SubscriptionStatus(object sender, SubscriptionStatusEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    if (_logger.IsDebug)
                    {
                        _logger.Debug("Pixl Status getting Quote. Status: " + e.Status.State + " - Ric: " + Request.Ric);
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
                    // Check if is a fatal error or the subscription message is closed (should now be unavailable in real time)
                    var pixlFatalErrorText = "CLOSED: Status source: Component interface, status code: UserSubFatalStatus, state: Closed, severity: Error, code: DacsUnauthorizedUser, message: User lacks sufficient permission to access the data";
                    if (!string.IsNullOrEmpty(statusText) && !string.IsNullOrEmpty(Request.Ric) && statusText.Contains(pixlFatalErrorText) && statusText.Contains(Request.Ric))
                    {
                        var dataAccessException = new DataAccessException(String.Format("Error Getting Quote for Code: {0}", statusText), null, DataAccessErrorType.UnauthorizedUser, string.Empty);
                        SetState(dataAccessException);
                        Close();
                    }
                    else if(!string.IsNullOrEmpty(statusText) && !string.IsNullOrEmpty(Request.Ric) && statusText.Contains("CLOSED:") && statusText.Contains("Error Text: DacsInternalError, Error details: Not Found") && statusText.Contains("TimedOut: Timed out waiting for response to RequestQuoteStatus"))
                    {
                        var dataAccessException = new DataAccessException(String.Format("Error Getting Quote for Code: {0}", statusText), null, DataAccessErrorType.QuoteRequestFailed, string.Empty);
                        SetState(dataAccessException);
                        Close();
                    }
                    else
                    {
                        SetState(DataAPI.Common.SubscriptionState.Finished);
                    }
                    break;
                case SubscriptionState.Closed:
                    SetState(DataAPI.Common.SubscriptionState.Finished);
                    break;
                default:
                    throw new Exception(String.Format("Subscription State: {0} not implemented for Symbol {1}", subscriptionStatusInfo, Request.Ric));
            }
        }

        private void _subscription_SubscriptionData(object sender, SubscriptionDataEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    try
                    {
                        if (_logger.IsDebug)
                        {
                            _logger.Debug("Receiving Quote from service: " + e.Quote.RIC);
                        }
                        // We need the PIXL Quote to generate an XELement in order to get access to the IMAGE fields. We cannot use the PixlQuote itslef as the access to the symbol is only granted in a
                        // fixed instant and not when another thread accesses the symbol's fields.
                        QuoteDataLoadEventArgs quoteDataLoadEventArgs = QuoteCreator.Create(Request, e.Quote, Logger);

                        if (_logger.IsDebug)
                        {
                            _logger.Debug("Parsed Quote: " + e.Quote.RIC);
                        }
                        SendData(quoteDataLoadEventArgs);
                        if (_logger.IsDebug)
                        {
                            _logger.Debug("Sending Quote: " + e.Quote.RIC);
                        }
                        SetState(SubscriptionState.Subscribed);
                    }
                    catch (Exception x)
                    {
                        SetState(new DataAccessException("Error getting Quote details", x, DataAccessErrorType.CreateSubscriptionFailed, x.Message));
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

        private void WireEvents(bool isConecting)
        {
            if (isConecting)
            {
                _subscription.SubscriptionData += new EventHandler<SubscriptionDataEventArgs>(_subscription_SubscriptionData);
                _subscription.SubscriptionStatus += new EventHandler<SubscriptionStatusEventArgs>(_subscription_SubscriptionStatus);
            }
            else
            {
                _subscription.SubscriptionData -= new EventHandler<SubscriptionDataEventArgs>(_subscription_SubscriptionData);
                _subscription.SubscriptionStatus -= new EventHandler<SubscriptionStatusEventArgs>(_subscription_SubscriptionStatus);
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
