using System;
using System.Runtime.InteropServices;
using ZenraNix.DataAPI.DataProvider;

namespace ZenraNix.DataAPI.COM
{
    /// <summary>
    /// Wrapper over SnapshotService async calls for conforming to COM
    /// </summary>
    [ComVisible(true)]
    [Guid("57FC5787-76B0-44B6-8FB1-5C15E3C96DED")]
    [ProgId("ZenraNixDataAPI.SnapshotService")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SnapshotService : ObjectSafety, ISnapshotService
    {
        /// <summary>
        /// Sync wrapper for GetQuote
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IQuoteItemDictionary GetQuote(IQuoteRequest request)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.GetQuote(request);
        }

        /// <summary>
        /// Async wrapper for GetQuote
        /// </summary>
        /// <param name="request"></param>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetQuote(IQuoteRequest request, System.AsyncCallback requestCallback, object stateObject)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.BeginGetQuote(request, requestCallback, stateObject);
        }

        /// <summary>
        /// Async end for GetQuote
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IQuoteItemDictionary EndGetQuote(System.IAsyncResult ar)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.EndGetQuote(ar);
        }

        /// <summary>
        /// Get instrument synchronous
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IInstrument GetInstrument(IInstrumentRequest request)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.GetInstrument(request);
        }

        /// <summary>
        /// Get Instrument asynchronous
        /// </summary>
        /// <param name="request"></param>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetInstrument(IInstrumentRequest request, System.AsyncCallback requestCallback, object stateObject)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.BeginGetInstrument(request, requestCallback, stateObject);
        }

        /// <summary>
        /// Retrieve the instrument based on the async call
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IInstrument EndGetInstrument(System.IAsyncResult ar)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.EndGetInstrument(ar);
        }

        /// <summary>
        /// Get Timeseries synchronous
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ITimeSeriesChunk[] GetTimeSeries(ITimeSeriesRequest request)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.GetTimeSeries(request);
        }

        /// <summary>
        /// Get TimeSeries Async
        /// </summary>
        /// <param name="request"></param>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetTimeSeries(ITimeSeriesRequest request, System.AsyncCallback requestCallback, object stateObject)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.BeginGetTimeSeries(request, requestCallback, stateObject);
        }

        /// <summary>
        /// Get Timeseries result
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public ITimeSeriesChunk[] EndGetTimeSeries(System.IAsyncResult ar)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.EndGetTimeSeries(ar);
        }

        /// <summary>
        /// Get Chain (synchronous)
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IChainItemCollection GetChain(IChainRequest request)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.GetChain(request);
        }

        /// <summary>
        /// Get Chain (Async)
        /// </summary>
        /// <param name="request"></param>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetChain(IChainRequest request, System.AsyncCallback requestCallback, object stateObject)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.BeginGetChain(request, requestCallback, stateObject);
        }

        /// <summary>
        /// Get Chain result
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IChainItemCollection EndGetChain(System.IAsyncResult ar)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.EndGetChain(ar);
        }
        /// <summary>
        /// Wait for currency async call.
        /// </summary>
        /// <returns></returns>
        public ICurrencyCollection GetCurrencies()
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.GetCurrencies();
        }

        /// <summary>
        /// Asynchronous call to get currencies
        /// </summary>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetCurrencies(System.AsyncCallback requestCallback, object stateObject)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.BeginGetCurrencies(requestCallback, stateObject);
        }

        /// <summary>
        ///  end async call for currency
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public ICurrencyCollection EndGetCurrencies(System.IAsyncResult ar)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.EndGetCurrencies(ar);
        }

        /// <summary>
        /// Wait for units async call.
        /// </summary>
        /// <returns></returns>
        public IUnitCollection GetUnits()
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.GetUnits();
        }

        /// <summary>
        /// Asynchronous call to get units
        /// </summary>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetUnits(System.AsyncCallback requestCallback, object stateObject)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.BeginGetUnits(requestCallback, stateObject);
        }

        /// <summary>
        ///  end async call for units
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IUnitCollection EndGetUnits(System.IAsyncResult ar)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.EndGetUnits(ar);
        }

        /// <summary>
        /// Wait for time zone async call.
        /// </summary>
        /// <returns></returns>
        public ITimeZoneCollection GetTimeZones()
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.GetTimeZones();
        }

        /// <summary>
        /// Asynchronous call to get time zones
        /// </summary>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetTimeZones(System.AsyncCallback requestCallback, object stateObject)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.BeginGetTimeZones(requestCallback, stateObject);
        }

        /// <summary>
        ///  end async call for time zones
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public ITimeZoneCollection EndGetTimeZones(System.IAsyncResult ar)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.EndGetTimeZones(ar);
        }

        /// <summary>
        /// Wait for exchanges async call.
        /// </summary>
        /// <returns></returns>
        public IExchangeCollection GetExchanges()
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.GetExchanges();
        }

        /// <summary>
        /// Asynchronous call to get exchanges
        /// </summary>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetExchanges(System.AsyncCallback requestCallback, object stateObject)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.BeginGetExchanges(requestCallback, stateObject);
        }

        /// <summary>
        ///  end async call for exchanges
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IExchangeCollection EndGetExchanges(System.IAsyncResult ar)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.EndGetExchanges(ar);
        }

        /// <summary>
        ///  wait for async call to get option list.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IOptionListResponse GetOptionList(IOptionListRequest request)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.GetOptionList(request);
        }

        /// <summary>
        /// Asynchronous call to retrieve option list.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetOptionList(IOptionListRequest request, System.AsyncCallback requestCallback, object stateObject)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.BeginGetOptionList(request, requestCallback, stateObject);
        }

        /// <summary>
        ///  end async call for getting option list.
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IOptionListResponse EndGetOptionList(System.IAsyncResult ar)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.EndGetOptionList(ar);
        }

        /// <summary>
        ///  wait for async call to get option expiry date list.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IOptionExpiryDateCollection GetOptionExpiryDates(IOptionExpiryDateRequest request)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.GetOptionExpiryDates(request);
        }

        /// <summary>
        /// Asynchronous call to retrieve option expiry date list.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetOptionExpiryDates(IOptionExpiryDateRequest request, System.AsyncCallback requestCallback, object stateObject)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.BeginGetOptionExpiryDates(request, requestCallback, stateObject);
        }

        /// <summary>
        ///  end async call for getting option expiry date list.
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IOptionExpiryDateCollection EndGetOptionExpiryDates(System.IAsyncResult ar)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.EndGetOptionExpiryDates(ar);
        }

        /// <summary>
        /// Get QoS response
        /// </summary>
        /// <param name="request">QoSRequest object</param>
        /// <returns>IQoSResponse instance</returns>
        public IQoSResponse GetQoS(IQoSRequest request)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.GetQoS(request);
        }

        /// <summary>
        /// Get QoS response
        /// </summary>
        /// <param name="request">QoSRequest object</param>
        /// <param name="requestCallback">AsyncCallback handler</param>
        /// <param name="stateObject">Client state objec</param>
        /// <returns>IAsyncResult instance</returns>
        public IAsyncResult BeginGetQoS(IQoSRequest request, System.AsyncCallback requestCallback, object stateObject)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.BeginGetQoS(request, requestCallback, stateObject);
        }

        /// <summary>
        /// Get QoS response based on the BeginGetQoS call
        /// </summary>
        /// <param name="ar">IAsyncResult instance returned by BeginGetQoS</param>
        /// <returns>IQoSResponse instance</returns>
        public IQoSResponse EndGetQoS(IAsyncResult ar)
        {
            return TimeSeriesDataManagerSingleton.Instance.SnapshotService.EndGetQoS(ar);
        }
    }
}
