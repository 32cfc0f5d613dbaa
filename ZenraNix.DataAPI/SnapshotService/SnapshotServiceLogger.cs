/*
 * Wraps another ISnapshotService so that each call is logged and its result or exception is passed
 * back to the caller unchanged. Every synchronous and Begin method goes through ExecuteImpl.
 * ExecuteImpl opens a logging context, logs a Begin line, runs the inner call, logs any exception
 * and then an End line. It clears the context only if it created it. End methods go through
 * ExecuteEndImpl, which first sets the logging context from the IAsyncResult and then reuses
 * ExecuteImpl.
 */
using System;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotServiceLogger : ISnapshotService
    {
        /// <summary>
        /// Every call is forwarded here after logging. The wrapper returns whatever this service
        /// returns without changing it.
        /// </summary>
        private readonly ISnapshotService _innerService;
        /// <summary>
        /// Because the logger is static, one logger is shared by all instances. It is fetched once,
        /// when the type is first initialised, from whatever LoggerFactory.Current is at that
        /// moment.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(SnapshotServiceLogger));

        /// <summary>
        /// innerService is not checked for null. A null here surfaces only on the first call, as a
        /// NullReferenceException thrown inside ExecuteImpl, which logs it and rethrows it.
        /// </summary>
        public SnapshotServiceLogger(ISnapshotService innerService)
        {
            _innerService = innerService;
        }

        #region GetQuote
        public IQuoteItemDictionary GetQuote(IQuoteRequest request)
        {
            // The lambda defers the inner call, so ExecuteImpl can log Begin before it runs and
            // End after it returns or throws.
            return ExecuteImpl("GetQuote", request, () => _innerService.GetQuote(request));
        }

        public IAsyncResult BeginGetQuote(IQuoteRequest request, AsyncCallback requestCallback, object stateObject)
        {
            // Only the start of the asynchronous operation is wrapped. The End line written here
            // marks when the inner Begin call returned, not when the operation finished, and the
            // later EndGetQuote call is logged on its own.
            return ExecuteImpl("BeginGetQuote", request, () =>
                _innerService.BeginGetQuote(request, requestCallback, stateObject));
        }

        public IQuoteItemDictionary EndGetQuote(IAsyncResult ar)
        {
            // The IAsyncResult goes to ExecuteEndImpl as well as to the inner call, so a logging
            // context can be set from it before the inner End call runs.
            return ExecuteEndImpl("EndGetQuote", ar,
                () => _innerService.EndGetQuote(ar));
        }
        #endregion

        #region GetInstrument
        public IInstrument GetInstrument(IInstrumentRequest request)
        {
            return ExecuteImpl("GetInstrument", request, () => _innerService.GetInstrument(request));
        }

        public IAsyncResult BeginGetInstrument(IInstrumentRequest request, AsyncCallback requestCallback, object stateObject)
        {
            return ExecuteImpl("BeginGetInstrument", request, () => 
                _innerService.BeginGetInstrument(request, requestCallback, stateObject));
        }

        public IInstrument EndGetInstrument(IAsyncResult ar)
        {
            return ExecuteEndImpl("EndGetInstrument", ar, () =>
                _innerService.EndGetInstrument(ar));
        }
        #endregion

        #region GetTimeSeries
        public ITimeSeriesChunk[] GetTimeSeries(ITimeSeriesRequest request)
        {
            return ExecuteImpl("GetTimeSeries", request, () => _innerService.GetTimeSeries(request));
        }

        public IAsyncResult BeginGetTimeSeries(ITimeSeriesRequest request, AsyncCallback requestCallback,
                                                    object stateObject)
        {
            // The type arguments are written out here, but inference would produce the same
            // IAsyncResult and ITimeSeriesRequest.
            return ExecuteImpl<IAsyncResult, ITimeSeriesRequest>("BeginTimeSeries", request, () =>
                    _innerService.BeginGetTimeSeries(request, requestCallback, stateObject));
        }

        public ITimeSeriesChunk[] EndGetTimeSeries(IAsyncResult ar)
        {
            return ExecuteEndImpl("EndGetTimeSeries", ar,
                () => _innerService.EndGetTimeSeries(ar));
        }
        #endregion

        #region GetChain
        public IChainItemCollection GetChain(IChainRequest request)
        {
            return ExecuteImpl("GetChain", request, () => _innerService.GetChain(request));
        }

        public IAsyncResult BeginGetChain(IChainRequest request, AsyncCallback requestCallback, object stateObject)
        {
            return ExecuteImpl("BeginGetChain", request, () =>
                _innerService.BeginGetChain(request, requestCallback, stateObject));
        }

        public IChainItemCollection EndGetChain(IAsyncResult ar)
        {
            return ExecuteEndImpl("EndGetChain", ar, () =>
                _innerService.EndGetChain(ar));
        }
        #endregion

        #region GetCurrencies
        public ICurrencyCollection GetCurrencies()
        {
            // The cast gives null a type, so TRequest can be inferred as object. A bare null
            // literal carries no type for generic inference to use.
            return ExecuteImpl("GetCurrencies", (object)null, () => _innerService.GetCurrencies());
        }

        public IAsyncResult BeginGetCurrencies(AsyncCallback requestCallback, object stateObject)
        {
            return ExecuteImpl("BeginGetCurrencies", (object)null, () =>
                _innerService.BeginGetCurrencies(requestCallback, stateObject));
        }

        public ICurrencyCollection EndGetCurrencies(IAsyncResult ar)
        {
            return ExecuteEndImpl("EndGetCurrencies", ar, () =>
                _innerService.EndGetCurrencies(ar));
        }
        #endregion

        #region GetUnits
        public IUnitCollection GetUnits()
        {
            return ExecuteImpl("GetUnits", (object)null, () =>
                _innerService.GetUnits());
        }

        public IAsyncResult BeginGetUnits(AsyncCallback requestCallback, object stateObject)
        {
            return ExecuteImpl("BeginGetUnits", (object)null, () =>
                _innerService.BeginGetUnits(requestCallback, stateObject));
        }

        public IUnitCollection EndGetUnits(IAsyncResult ar)
        {
            return ExecuteEndImpl("EndGetUnits", ar, () =>
                _innerService.EndGetUnits(ar));
        }
        #endregion

        #region GetTimeZones
        public ITimeZoneCollection GetTimeZones()
        {
            return ExecuteImpl("GetTimeZones", (object)null,() => _innerService.GetTimeZones());
        }

        public IAsyncResult BeginGetTimeZones(AsyncCallback requestCallback, object stateObject)
        {
            return ExecuteImpl("BeginGetTimeZones", (object)null, () =>
                _innerService.BeginGetTimeZones(requestCallback, stateObject));
        }

        public ITimeZoneCollection EndGetTimeZones(IAsyncResult ar)
        {
            return ExecuteEndImpl("EndGetTimeZones", ar, () =>
                _innerService.EndGetTimeZones(ar));
        }
        #endregion

        #region GetExchanges
        public IExchangeCollection GetExchanges()
        {
            return ExecuteImpl("GetExchanges", (object)null, () =>
               _innerService.GetExchanges());
        }

        public IAsyncResult BeginGetExchanges(AsyncCallback requestCallback, object stateObject)
        {
            return ExecuteImpl("BeginGetExchanges", (object)null, () =>
                _innerService.BeginGetExchanges(requestCallback, stateObject));
        }

        public IExchangeCollection EndGetExchanges(IAsyncResult ar)
        {
            return ExecuteEndImpl("EndGetExchanges", ar, () =>
              _innerService.EndGetExchanges(ar));
        }
        #endregion

        #region GetOptionList
        public IOptionListResponse GetOptionList(IOptionListRequest request)
        {
            return ExecuteImpl("GetOptionList", request, () =>
                _innerService.GetOptionList(request));
        }

        public IAsyncResult BeginGetOptionList(IOptionListRequest request, AsyncCallback requestCallback, object stateObject)
        {
            return ExecuteImpl("BeginGetOptionList", request, () =>
                _innerService.BeginGetOptionList(request, requestCallback, stateObject));
        }

        public IOptionListResponse EndGetOptionList(IAsyncResult ar)
        {
            return ExecuteEndImpl("EndGetOptionList", ar, () =>
                _innerService.EndGetOptionList(ar));
        }
        #endregion

        #region GetOptionExpiryDates
        public IOptionExpiryDateCollection GetOptionExpiryDates(IOptionExpiryDateRequest request)
        {
            return ExecuteImpl("GetOptionExpiryDates", request, () =>
                _innerService.GetOptionExpiryDates(request));
        }

        public IAsyncResult BeginGetOptionExpiryDates(IOptionExpiryDateRequest request, AsyncCallback requestCallback, object stateObject)
        {
            return ExecuteImpl("BeginGetOptionExpiryDates", request, () =>
                _innerService.BeginGetOptionExpiryDates(request, requestCallback, stateObject));
        }

        public IOptionExpiryDateCollection EndGetOptionExpiryDates(IAsyncResult ar)
        {
            return ExecuteEndImpl("EndGetOptionExpiryDates", ar, () =>
                _innerService.EndGetOptionExpiryDates(ar));
        }
        #endregion
         
        #region GetQoS
        public IQoSResponse GetQoS(IQoSRequest request)
        {
            return ExecuteImpl("GetQoS", request, () =>
                _innerService.GetQoS(request));
        }

        public IAsyncResult BeginGetQoS(IQoSRequest request, AsyncCallback requestCallback, object stateObject)
        {
            return ExecuteImpl("BeginGetQoS", request, () =>
                _innerService.BeginGetQoS(request, requestCallback, stateObject));
        }

        public IQoSResponse EndGetQoS(IAsyncResult ar)
        {
            return ExecuteEndImpl("EndGetQoS", ar, () =>
                _innerService.EndGetQoS(ar));
        }
        #endregion

        /// <summary>
        /// Runs an End call under a logging context taken from the IAsyncResult. The context is set
        /// before ExecuteImpl starts, so everything ExecuteImpl logs happens after SetContext. In
        /// the finally, the context is cleared only when SetContext returned true.
        /// </summary>
        private TReturn ExecuteEndImpl<TReturn>(string methodName, IAsyncResult ar, Func<TReturn> method)
        {
            var createdContext = SetContextFromAr(ar);
            try
            {
                // An End call has no request object, so null is passed with TRequest fixed as
                // object.
                return ExecuteImpl<TReturn, object>(methodName, null, method);
            }
            finally
            {
                // This finally runs after ExecuteImpl's own finally has finished. Clearing the
                // context here therefore comes after the End line has been logged.
                if (createdContext)
                {
                    LoggerContext.ClearContext();
                }
            }
        }

        /// <summary>
        /// Returns LoggerContext.SetContext's result, which ExecuteEndImpl uses to decide whether
        /// it must clear the context afterwards.
        /// </summary>
        private bool SetContextFromAr(IAsyncResult ar)
        {
            return LoggerContext.SetContext(ar);
        }

        /// <summary>
        /// This is the shared core of every wrapped call. Being generic over TReturn lets each
        /// caller get its exact result type back with no casts.
        /// </summary>
        private TReturn ExecuteImpl<TReturn, TRequest>(string methodName, TRequest request, Func<TReturn> method)
        {
            // The flag is kept so that the finally clears the context only when CreateContext
            // returned true.
            var createdContext = LoggerContext.CreateContext();
            // This line is logged before the try. If the logging call itself throws, the inner
            // method does not run and no End line is written.
            _logger.InfoFormat("Begin {0}", methodName);

            try
            {
                // A successful result is returned as is, but the finally still runs before the
                // caller receives it.
                return method();
            }
            catch (DataAccessException e)
            {
                // DataAccessException must be caught before Exception, because a more general
                // catch placed first makes the compiler reject the more specific one. This case
                // gets its own logging through LoggerHelper.
                LoggerHelper.LogDataAccessException(_logger, methodName, e);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the inner service's failure rather than one from this wrapper.
                throw;
            }
            catch (Exception e)
            {
                // Any other exception is logged with the method name as the message and then
                // rethrown unchanged.
                _logger.Error(methodName, e);
                throw;
            }
            finally
            {
                // Runs on success and failure alike, so every call that reaches the try writes an
                // End line matching its Begin.
                _logger.InfoFormat("End {0}", methodName);

                if (createdContext)
                {
                    LoggerContext.ClearContext();
                }
            }
        }
    }
}
