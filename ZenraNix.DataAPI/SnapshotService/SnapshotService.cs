/*
 * Exposes eleven kinds of one-off data requests: quotes, instruments, time series, chains,
 * currencies, units, time zones, exchanges, option lists, option expiry dates and QoS. Each kind
 * has a blocking form and a Begin/End asynchronous pair. Every Begin call goes through
 * BeginRequest, which starts the request on the matching per-kind service and then tells the
 * shared timeout manager that a request has begun, passing the current timeout. Every End call
 * hands the IAsyncResult back to the same per-kind service that created it. A single timeout value
 * is pushed to all per-kind services whenever it is set.
 */
using System;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.Common.Threading;

namespace ZenraNix.DataAPI.SnapshotService
{
    class SnapshotService : ISnapshotService
    {
        /// <summary>
        /// One service per request kind. The first four are built from the public subscription
        /// service and the other seven from the internal one.
        /// </summary>
        SnapshotServiceQuote _quoteService;
        SnapshotServiceInstrument _instrumentService;
        SnapshotServiceTimeSeries _timeSeriesSerivce;
        SnapshotServiceChain _chainSerivce;
        SnapshotServiceCurrency _currencyService;
        SnapshotServiceUnit _unitService;
        SnapshotServiceTimeZone _timeZoneService;
        SnapshotServiceExchange _exchangeService;
        SnapshotServiceOptionList _optionListService;
        SnapshotServiceOptionExpiryDate _optionExpiryDateService;
        SnapshotServiceQoS _qosService;
        SnapshotTimeoutManager _timeoutManager;
        /// <summary>
        /// Holds the same eleven services as the fields above, as an array, so the Timeout setter
        /// and the timeout manager can reach all of them at once.
        /// </summary>
        ISnapshotWithTimeout[] _snapshotServices;
        /// <summary>
        /// The last value given to Timeout; BeginRequest passes it to the timeout manager on each
        /// new request.
        /// </summary>
        TimeSpan _timeout;

        internal SnapshotService(ISubscriptionService subscriptionService, SubscriptionService.ISubscriptionServiceInternal subscriptionServiceInternal)
        {
            _quoteService = new SnapshotServiceQuote(subscriptionService);
            _instrumentService = new SnapshotServiceInstrument(subscriptionService);
            _timeSeriesSerivce = new SnapshotServiceTimeSeries(subscriptionService);
            _chainSerivce = new SnapshotServiceChain(subscriptionService);
            _currencyService = new SnapshotServiceCurrency(subscriptionServiceInternal);
            _unitService = new SnapshotServiceUnit(subscriptionServiceInternal);
            _timeZoneService = new SnapshotServiceTimeZone(subscriptionServiceInternal);
            _exchangeService = new SnapshotServiceExchange(subscriptionServiceInternal);
            _optionListService = new SnapshotServiceOptionList(subscriptionServiceInternal);
            _optionExpiryDateService = new SnapshotServiceOptionExpiryDate(subscriptionServiceInternal);
            _qosService = new SnapshotServiceQoS(subscriptionServiceInternal);

            // The array must exist before Timeout is set below, because the setter loops over it;
            // setting Timeout first would throw on a null array.
            _snapshotServices = new ISnapshotWithTimeout[] {
                _quoteService, _instrumentService, _timeSeriesSerivce, _chainSerivce, _currencyService,
                _unitService, _timeZoneService, _exchangeService, _optionListService, _optionExpiryDateService, _qosService
            };
            // The manager receives the same array, so it sees every per-kind service.
            _timeoutManager = new SnapshotTimeoutManager(_snapshotServices);
            // Sets a default of 30 seconds and applies it to all eleven services through the
            // setter; this equals the default each service sets in its own constructor.
            Timeout = TimeSpan.FromSeconds(30);
        }

        /// <summary>
        /// Blocks the caller in three steps: it calls Begin with no callback or state, waits on the
        /// returned AsyncResult until it completes, then calls End to collect the outcome.
        /// </summary>
        public IQuoteItemDictionary GetQuote(IQuoteRequest request)
        {
            var result = BeginGetQuote(request, null, null);
            (result as AsyncResult<IQuoteItemDictionary>).Wait();
            return EndGetQuote(result);
        }

        /// <summary>
        /// The callback and state object go straight into the AsyncResult created by the quote
        /// service; nothing here invokes them.
        /// </summary>
        public IAsyncResult BeginGetQuote(IQuoteRequest request, System.AsyncCallback requestCallback, object stateObject)
        {
            return BeginRequest(() =>
            {
                return _quoteService.BeginGetData(request, requestCallback, stateObject);
            });
        }

        /// <summary>
        /// The IAsyncResult must come from BeginGetQuote. A result from another kind has a
        /// different response type, so it fails the type check in EndGetData and throws
        /// ArgumentException.
        /// </summary>
        public IQuoteItemDictionary EndGetQuote(IAsyncResult ar)
        {
            return _quoteService.EndGetData(ar);
        }

        /// <summary>
        /// Follows the same blocking pattern as GetQuote, waiting on an AsyncResult of IInstrument.
        /// </summary>
        public IInstrument GetInstrument(IInstrumentRequest request)
        {
            var asyncResult = BeginGetInstrument(request, null, null);
            (asyncResult as AsyncResult<IInstrument>).Wait();
            return EndGetInstrument(asyncResult);
        }

        public IAsyncResult BeginGetInstrument(IInstrumentRequest request, AsyncCallback requestCallback, object stateObject)
        {
            return BeginRequest(() =>
            {
                return _instrumentService.BeginGetData(request, requestCallback, stateObject);
            });
        }

        public IInstrument EndGetInstrument(IAsyncResult ar)
        {
            return _instrumentService.EndGetData(ar);
        }

        /// <summary>
        /// Returns the whole array of chunks in one piece, once the time series subscription has
        /// connected.
        /// </summary>
        public ITimeSeriesChunk[] GetTimeSeries(ITimeSeriesRequest request)
        {
            var asyncResult = BeginGetTimeSeries(request, null, null);
            (asyncResult as AsyncResult<ITimeSeriesChunk[]>).Wait();
            return EndGetTimeSeries(asyncResult);
        }

        public IAsyncResult BeginGetTimeSeries(ITimeSeriesRequest request, AsyncCallback requestCallback, object stateObject)
        {
            return BeginRequest(() =>
            {
                return _timeSeriesSerivce.BeginGetData(request, requestCallback, stateObject);
            });
        }

        public ITimeSeriesChunk[] EndGetTimeSeries(IAsyncResult ar)
        {
            return _timeSeriesSerivce.EndGetData(ar);
        }

        public IChainItemCollection GetChain(IChainRequest request)
        {
            var asyncResult = BeginGetChain(request, null, null);
            (asyncResult as AsyncResult<IChainItemCollection>).Wait();
            return EndGetChain(asyncResult);
        }

        public IAsyncResult BeginGetChain(IChainRequest request, AsyncCallback requestCallback, object stateObject)
        {
            return BeginRequest(() =>
            {
                return _chainSerivce.BeginGetData(request, requestCallback, stateObject);
            });
        }

        public IChainItemCollection EndGetChain(IAsyncResult ar)
        {
            return _chainSerivce.EndGetData(ar);
        }

        /// <summary>
        /// Currencies take no request object: BeginGetCurrencies passes null as the request, and
        /// the currency service's Subscribe ignores it.
        /// </summary>
        public ICurrencyCollection GetCurrencies()
        {
            var asyncResult = BeginGetCurrencies(null, null);
            (asyncResult as AsyncResult<ICurrencyCollection>).Wait();
            return EndGetCurrencies(asyncResult);
        }

        /// <summary>
        /// Null stands in for the request parameter that the shared BeginGetData signature
        /// requires.
        /// </summary>
        public IAsyncResult BeginGetCurrencies(AsyncCallback requestCallback, object stateObject)
        {
            return BeginRequest(() =>
            {
                return _currencyService.BeginGetData(null, requestCallback, stateObject);
            });
        }

        public ICurrencyCollection EndGetCurrencies(IAsyncResult ar)
        {
            return _currencyService.EndGetData(ar);
        }

        /// <summary>
        /// Units, time zones and exchanges follow the same no-request pattern as currencies.
        /// </summary>
        public IUnitCollection GetUnits()
        {
            var asyncResult = BeginGetUnits(null, null);
            (asyncResult as AsyncResult<IUnitCollection>).Wait();
            return EndGetUnits(asyncResult);
        }

        public IAsyncResult BeginGetUnits(AsyncCallback requestCallback, object stateObject)
        {
            return BeginRequest(() =>
            {
                return _unitService.BeginGetData(null, requestCallback, stateObject);
            });
        }

        public IUnitCollection EndGetUnits(IAsyncResult ar)
        {
            return _unitService.EndGetData(ar);
        }

        public ITimeZoneCollection GetTimeZones()
        {
            var asyncResult = BeginGetTimeZones(null, null);
            (asyncResult as AsyncResult<ITimeZoneCollection>).Wait();
            return EndGetTimeZones(asyncResult);
        }

        public IAsyncResult BeginGetTimeZones(AsyncCallback requestCallback, object stateObject)
        {
            return BeginRequest(() =>
            {
                return _timeZoneService.BeginGetData(null, requestCallback, stateObject);
            });
        }

        public ITimeZoneCollection EndGetTimeZones(IAsyncResult ar)
        {
            return _timeZoneService.EndGetData(ar);
        }

        public IExchangeCollection GetExchanges()
        {
            var asyncResult = BeginGetExchanges(null, null);
            (asyncResult as AsyncResult<IExchangeCollection>).Wait();
            return EndGetExchanges(asyncResult);
        }

        public IAsyncResult BeginGetExchanges(AsyncCallback requestCallback, object stateObject)
        {
            return BeginRequest(() =>
            {
                return _exchangeService.BeginGetData(null, requestCallback, stateObject);
            });
        }

        public IExchangeCollection EndGetExchanges(IAsyncResult ar)
        {
            return _exchangeService.EndGetData(ar);
        }

        /// <summary>
        /// Uses the same blocking pattern, with the caller's request passed through to the option
        /// list service.
        /// </summary>
        public IOptionListResponse GetOptionList(IOptionListRequest request)
        {
            var asyncResult = BeginGetOptionList(request, null, null);
            (asyncResult as AsyncResult<IOptionListResponse>).Wait();
            return EndGetOptionList(asyncResult);
        }

        public IAsyncResult BeginGetOptionList(IOptionListRequest request, AsyncCallback requestCallback, object stateObject)
        {
            return BeginRequest(() =>
            {
                return _optionListService.BeginGetData(request, requestCallback, stateObject);
            });
        }

        public IOptionListResponse EndGetOptionList(IAsyncResult ar)
        {
            return _optionListService.EndGetData(ar);
        }

        public IOptionExpiryDateCollection GetOptionExpiryDates(IOptionExpiryDateRequest request)
        {
            var asyncResult = BeginGetOptionExpiryDates(request, null, null);
            (asyncResult as AsyncResult<IOptionExpiryDateCollection>).Wait();
            return EndGetOptionExpiryDates(asyncResult);
        }

        public IAsyncResult BeginGetOptionExpiryDates(IOptionExpiryDateRequest request, AsyncCallback requestCallback, object stateObject)
        {
            return BeginRequest(() =>
            {
                return _optionExpiryDateService.BeginGetData(request, requestCallback, stateObject);
            });
        }

        public IOptionExpiryDateCollection EndGetOptionExpiryDates(IAsyncResult ar)
        {
            return _optionExpiryDateService.EndGetData(ar);
        }

        /// <summary>
        /// Uses the same blocking pattern for QoS, built on the internal subscription service.
        /// </summary>
        public IQoSResponse GetQoS(IQoSRequest request)
        {
            var asyncResult = BeginGetQoS(request, null, null);
            (asyncResult as AsyncResult<IQoSResponse>).Wait();
            return EndGetQoS(asyncResult);
        }

        public IAsyncResult BeginGetQoS(IQoSRequest request, AsyncCallback requestCallback, object stateObject)
        {
            return BeginRequest(() =>
            {
                return _qosService.BeginGetData(request, requestCallback, stateObject);
            });
        }

        public IQoSResponse EndGetQoS(IAsyncResult ar)
        {
            return _qosService.EndGetData(ar);
        }

        /// <summary>
        /// Each per-kind service reads its own Timeout when it checks deadlines, so a change also
        /// shifts deadlines for requests already pending there.
        /// </summary>
        internal TimeSpan Timeout
        {
            get { return this._timeout; }
            set
            {
                // The value is pushed to the services before it is stored here, so BeginRequest
                // passes the new value from the next request onward.
                foreach (var snapshotService in _snapshotServices) snapshotService.Timeout = value;
                _timeout = value;
            }
        }

        /// <summary>
        /// Runs the per-kind Begin call first, so the request is already registered in that
        /// service's pending set before the timeout manager is notified. If beginFunc throws, the
        /// manager is not notified and the exception reaches the caller.
        /// </summary>
        IAsyncResult BeginRequest(Func<IAsyncResult> beginFunc)
        {
            var result = beginFunc();
            _timeoutManager.NewRequestStarted(_timeout);
            return result;
        }
    }
}
