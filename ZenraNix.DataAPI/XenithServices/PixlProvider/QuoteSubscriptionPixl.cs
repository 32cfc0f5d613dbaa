/*
 * Subscribes to a real-time quote for one symbol on the shared session. MakePixlRequest creates a
 * generic subscription, attaches the data and status handlers and subscribes with a
 * GUID-identified request. Each data event is converted by QuoteCreator, sent to the base, and
 * re-reports Connected. Status events map Stale and Ok to data status; Closed goes to
 * HandleClosedStatus, which reads the status text to tell a permission failure or an unknown
 * symbol from an ordinary close. Each handler runs under a new logger transaction and converts its
 * own exceptions into an UnexpectedError state.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;
using System;

using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    class QuoteSubscriptionPixl : SubscriptionPixl<IQuoteRequest, IQuoteDataLoadEventArgs>, IQuoteSubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(QuoteSubscriptionPixl));
        private readonly ISession _pixlSession;
        /// <summary>
        /// Created in MakePixlRequest; OnClose, CloseNoSetState and WireEvents need it set.
        /// </summary>
        ISubscription _subscription;

        public QuoteSubscriptionPixl(ISession pixlSession)
        {
            _pixlSession = pixlSession;
        }

        protected override void MakePixlRequest(IQuoteRequest request)
        {
            // Unlike the chain and QoS subscriptions, the whole request, including the first debug
            // log, runs inside the transaction scope.
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug("Making subscribe with PIXL to Quote for: " + request.Symbol);
                }
                QuoteSubscriptionRequest pixlSubRequest = new QuoteSubscriptionRequest(Guid.NewGuid().ToString(), request.Symbol, _pixlSession);
                _subscription = _pixlSession.CreateSubscription();
                // Handlers are attached before Subscribe so early events reach them.
                WireEvents(true);

                _subscription.Subscribe(pixlSubRequest);
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug("Making request for Quote: " + request.Symbol + "- TransId: " + transaction);
                }
            }
        }

        /// <summary>
        /// Handlers are removed before unsubscribing so nothing raised by the unsubscribe reaches
        /// them.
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
        /// Stale and Ok only change the data status; an unknown status throws inside the try and
        /// ends as an UnexpectedError state, as does any exception from HandleClosedStatus.
        /// </summary>
        private void _subscription_SubscriptionStatus(object sender, SubscriptionStatusEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug("Pixl Status getting Quote. Status: " + e.Status + " - Ric: " + Request.Symbol);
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
        /// Chooses the outcome of a Closed status from the current state. Connected, and a repeated
        /// Closed, end as Closed. Requesting inspects the text: the unauthorized-user message plus
        /// the symbol gives InsufficientPermission, a text with all three not-found and timeout
        /// markers gives InvalidSymbol, and either one closes the subscription; other texts end as
        /// a plain Closed. Any other state throws.
        /// </summary>
        private void HandleClosedStatus(SubscriptionStatus subscriptionStatus, string statusText)
        {
            switch (State)
            {
                case SubscriptionState.Connected:
                    SetState(SubscriptionState.Closed);
                    break;
                case SubscriptionState.Requesting:
                    // Check if is a fatal error or the subscription message is closed (should now be unavailable in real time)
                    var pixlFatalErrorText = "CLOSED: Status source: Component interface, status code: UserSubFatalStatus, state: Closed, severity: Error, code: DacsUnauthorizedUser, message: User lacks sufficient permission to access the data";
                    // Both the fatal text and the requested symbol must appear, so a text naming
                    // another symbol falls through. Example: symbol ABC and a status text
                    // containing the fatal message and ABC yields InsufficientPermission.
                    if (!string.IsNullOrEmpty(statusText) && !string.IsNullOrEmpty(Request.Symbol) && statusText.Contains(pixlFatalErrorText) && statusText.Contains(Request.Symbol))
                    {
                        var dataAccessException = new DataAccessException(String.Format("Error Getting Quote for Code: {0}", statusText), null, DataAccessErrorType.InsufficientPermission, string.Empty);
                        SetState(dataAccessException);
                        Close();
                    }
                    else if(!string.IsNullOrEmpty(statusText) && !string.IsNullOrEmpty(Request.Symbol) && statusText.Contains("CLOSED:") && statusText.Contains("Error Text: DacsInternalError, Error details: Not Found") && statusText.Contains("TimedOut: Timed out waiting for response to RequestQuoteStatus"))
                    {
                        // Reached only when the text holds the CLOSED prefix, the not-found detail
                        // and the timeout detail together; the symbol must be non-empty but need
                        // not appear in the text.
                        var dataAccessException = new DataAccessException(String.Format("Error Getting Quote for Code: {0}", statusText), null, DataAccessErrorType.InvalidSymbol, string.Empty);
                        SetState(dataAccessException);
                        Close();
                    }
                    else
                    {
                        SetState(SubscriptionState.Closed);
                    }
                    break;
                // A Closed status arriving when already Closed sends Closed to listeners again
                // instead of throwing.
                case SubscriptionState.Closed:
                    SetState(SubscriptionState.Closed);
                    break;
                default:
                    throw new Exception(String.Format("Subscription State: {0} not implemented for Symbol {1}", subscriptionStatus, Request.Symbol));
            }
        }

        /// <summary>
        /// Every update, not only the first, sets Connected after sending, so the first data event
        /// ends the Requesting phase that HandleClosedStatus checks.
        /// </summary>
        private void _subscription_SubscriptionData(object sender, SubscriptionDataEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    try
                    {
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug("Receiving Quote from service: " + Request.Symbol);
                        }
                        // We need the PIXL Quote to generate an XELement in order to get access to the IMAGE fields. We cannot use the PixlQuote itslef as the access to the symbol is only granted in a
                        // fixed instant and not when another thread accesses the symbol's fields.
                        QuoteDataLoadEventArgs quoteDataLoadEventArgs = QuoteCreator.Create(Request, e, Logger);

                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug("Parsed Quote: " + Request.Symbol);
                        }
                        SendData(quoteDataLoadEventArgs);
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug("Sending Quote: " + Request.Symbol);
                        }
                        SetState(SubscriptionState.Connected);
                    }
                    catch (Exception x)
                    {
                        // Conversion or delivery failures become an UnexpectedError state instead
                        // of reaching the event source.
                        SetState(new DataAccessException("Error getting Quote details", x, DataAccessErrorType.UnexpectedError, x.Message));
                    }
                });

            }
                
        }

        /// <summary>
        /// Same steps as OnClose, under its own logger transaction.
        /// </summary>
        private void CloseNoSetState()
        {
            using (_logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                WireEvents(false);
                _subscription.Unsubscribe();
            }
        }

        /// <summary>
        /// Adds or removes the two handlers; removal with a fresh delegate matches the earlier one
        /// because delegates compare by target and method.
        /// </summary>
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
