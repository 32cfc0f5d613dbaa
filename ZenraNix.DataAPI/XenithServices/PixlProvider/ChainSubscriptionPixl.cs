/*
 * Subscribes to one chain on a session supplied by the caller and turns its events into data and
 * state for the base class. MakePixlRequest builds a request with a fresh GUID id, creates the
 * chain subscription, attaches four handlers and only then subscribes, so early events reach them.
 * Each handler pushes a new transaction onto the logger state and runs its body through
 * ExecuteUnderLoggerContext. Item updates become ChainDataLoadEventArgs, sent one at a time;
 * completion marks the subscription Connected; status and error events map to data status or error
 * states. OnClose detaches the handlers before unsubscribing.
 */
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
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(ChainSubscriptionPixl));
        /// <summary>
        /// Session shared with the connection subscription; ServiceLocator passes
        /// ConnectionSubscriptionPixl.Session into the constructor.
        /// </summary>
        private readonly ISession _pixlSession;
        /// <summary>
        /// Created in MakePixlRequest and read by WireEvents and OnClose, which therefore need it
        /// to be set first.
        /// </summary>
        PIXL.IChainSubscription _subscription;

        public ChainSubscriptionPixl(ISession pixlSession)
        {
            _pixlSession = pixlSession;
        }

        protected override void MakePixlRequest(IChainRequest request)
        {
            if (_logger.IsDebugEnabled)
            {
                _logger.Debug("Making subscribe to Chain for: " + request.Symbol);
            }
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                // The GUID string gives each request a distinct id; the symbol comes from the
                // caller's request and the session is passed along with it.
                ChainSubscriptionRequest pixlSubRequest = new ChainSubscriptionRequest(Guid.NewGuid().ToString(), request.Symbol, _pixlSession);
                _subscription = _pixlSession.CreateChainSubscription();
                // Handlers go on before Subscribe so events raised while subscribing reach them.
                WireEvents(true);
                // Constants.SERVICE_NAME names the service; the chain subscription, unlike the
                // quote and QoS ones, takes it as an argument to Subscribe.
                _subscription.Subscribe(Constants.SERVICE_NAME, pixlSubRequest);
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug("Making request for: " + request.Symbol + "- TransId: " + transaction);
                }
            }
        }

        /// <summary>
        /// Attaches the four handlers when connecting is true and detaches them otherwise. Removing
        /// with a newly built delegate still matches the attached one because delegates compare
        /// equal by target and method, so the two branches must list the same pairs.
        /// </summary>
        private void WireEvents(bool connecting)
        {
            if (connecting)
            {
                _subscription.ChainComplete += new EventHandler(_subscription_ChainComplete);
                _subscription.SubscriptionError += new EventHandler<ChainErrorEventArgs>(_subscription_SubscriptionError);
                _subscription.SubscriptionStatus += new EventHandler<SubscriptionStatusEventArgs>(_subscription_SubscriptionStatus);
                _subscription.ChainItemUpdated += new EventHandler<ChainItemEventArgs>(_subscription_ChainItemUpdated);
            }
            else
            {
                _subscription.ChainComplete -= new EventHandler(_subscription_ChainComplete);
                _subscription.SubscriptionError -= new EventHandler<ChainErrorEventArgs>(_subscription_SubscriptionError);
                _subscription.SubscriptionStatus -= new EventHandler<SubscriptionStatusEventArgs>(_subscription_SubscriptionStatus);
                _subscription.ChainItemUpdated -= new EventHandler<ChainItemEventArgs>(_subscription_ChainItemUpdated);
            }
        }

        /// <summary>
        /// Called once per chain item: ChainCreator builds the load args from the stored Request
        /// and the item, and SendData forwards them. A failure in either step becomes an
        /// UnexpectedError state instead of escaping into the event source.
        /// </summary>
        void _subscription_ChainItemUpdated(object sender, ChainItemEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    try
                    {
                        ChainDataLoadEventArgs chainDataLoadEventArgs = ChainCreator.Create(Request, e);
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug("Getting Chain: " + e.Item.Symbol);
                        }
                        SendData(chainDataLoadEventArgs);
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug("Sending Chain: " + e.Item.Symbol);
                        }
                    }
                    catch (Exception x)
                    {
                        SetState(new DataAccessException("Error Processing Chain", x, DataAccessErrorType.UnexpectedError, x.Message));
                    }
                });

            }
                
        }

        /// <summary>
        /// Fired when the whole chain has been delivered; only then is the subscription reported
        /// Connected, which the Closed branch of the status handler depends on.
        /// </summary>
        void _subscription_ChainComplete(object sender, EventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    try
                    {
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug("Chain from service completed. Ric: " + Request.Symbol);
                        }
                        SetState(SubscriptionState.Connected);
                    }
                    catch (Exception x)
                    {
                        SetState(new DataAccessException("Error Processing Chain", x, DataAccessErrorType.UnexpectedError, x.Message));
                    }
                });

            }
                
        }

        /// <summary>
        /// Only the exact message text checked below ends the subscription, as an InvalidSymbol
        /// error followed by Close; any other error message is only logged at debug level.
        /// </summary>
        void _subscription_SubscriptionError(object sender, ChainErrorEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {
                    try
                    {
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug("Pixl Error getting chain. Errors: "+e.Message+ " - Ric: " + Request.Symbol);
                        }

                        if (e.Message == "The requested Item is not available.")
                        {
                            var dataAccessException = new DataAccessException(String.Format("Error Getting chain for Code: {0}", e.Message), null, DataAccessErrorType.InvalidSymbol, string.Empty);
                            SetState(dataAccessException);
                            Close();
                        }
                    }
                    catch (Exception x)
                    {
                        SetState(new DataAccessException("Error Getting chain", x, DataAccessErrorType.UnexpectedError, x.Message));
                    }
                });

            }
        }

        /// <summary>
        /// Maps service status onto the base: Stale and Ok change the data status, Closed ends the
        /// subscription, and any other value throws inside the try so it surfaces as an
        /// UnexpectedError state.
        /// </summary>
        void _subscription_SubscriptionStatus(object sender, SubscriptionStatusEventArgs e)
        {
            using (var transaction = _logger.PushState(DataAccessTransactions.Instance.CreateNewTransaction()))
            {
                ExecuteUnderLoggerContext(() => {

                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug("Pixl Status getting chain. Status: " + e.StatusText + " - Ric: " + Request.Symbol);
                    }

                    try
                    {
                        switch (e.Status)
                        {
                            case SubscriptionStatus.Closed:
                                // A Closed after ChainComplete is a normal end. Closed in any
                                // other state, for example while still requesting, means the chain
                                // never arrived and is reported as InvalidSymbol with the status
                                // text, which falls back to an empty string when null.
                                if (State == SubscriptionState.Connected)
                                {
                                    SetState(SubscriptionState.Closed);
                                }
                                else
                                {
                                    var dataAccessException = new DataAccessException(String.Format("Error Getting chain for Code: {0}", e.StatusText), null, DataAccessErrorType.InvalidSymbol, e.StatusText??string.Empty);
                                    SetState(dataAccessException);
                                    Close();
                                }
                                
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
                        SetState(new DataAccessException("Error subscription to chain", x, DataAccessErrorType.UnexpectedError, x.Message));
                    }
                });

            }
                
        }

        /// <summary>
        /// Detaches handlers before unsubscribing so nothing raised by the unsubscribe reaches this
        /// instance.
        /// </summary>
        protected override void OnClose()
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
