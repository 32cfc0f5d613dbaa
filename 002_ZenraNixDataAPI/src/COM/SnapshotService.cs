using System;
using System.Runtime.InteropServices;
using ZenraNix.DataAPI.COM.ObjectInterfaces;
using ZenraNix.DataAPI.COM.ObjectInterfaces.Requests;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.COM.ObjectInterfaces.Response;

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
            return (IQuoteItemDictionary)typeof(CoreServices.SnapshotService).InvokeMember("GetQuote", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { QuoteRequestFactory.Create(request) });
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
            return (IAsyncResult)typeof(CoreServices.SnapshotService).InvokeMember("BeginGetQuote", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { QuoteRequestFactory.Create(request), requestCallback, stateObject });
        }

        /// <summary>
        /// Async end for GetQuote
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IQuoteItemDictionary EndGetQuote(System.IAsyncResult ar)
        {
            return (IQuoteItemDictionary)typeof(CoreServices.SnapshotService).InvokeMember("EndGetQuote", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ar });
        }

        /// <summary>
        /// Get instrument synchronous
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IInstrument GetInstrument(IInstrumentRequest request)
        {
            return (IInstrument)typeof(CoreServices.SnapshotService).InvokeMember("GetInstrument", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { InstrumentRequestFactory.Create(request) });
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
            return (IAsyncResult)typeof(CoreServices.SnapshotService).InvokeMember("BeginGetInstrument", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { InstrumentRequestFactory.Create(request), requestCallback, stateObject });
        }

        /// <summary>
        /// Retrieve the instrument based on the async call
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IInstrument EndGetInstrument(System.IAsyncResult ar)
        {
            return (IInstrument)typeof(CoreServices.SnapshotService).InvokeMember("EndGetInstrument", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ar });
        }

        /// <summary>
        /// Get Timeseries synchronous
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ITimeSeriesChunk[] GetTimeSeries(ITimeSeriesRequest request)
        {
            return (ITimeSeriesChunk[])typeof(CoreServices.SnapshotService).InvokeMember("GetTimeSeries", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { TimeSeriesRequestFactory.Create(request) });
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
            return (IAsyncResult)typeof(CoreServices.SnapshotService).InvokeMember("BeginGetTimeSeries", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { TimeSeriesRequestFactory.Create(request), requestCallback, stateObject });
        }

        /// <summary>
        /// Get Timeseries result
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public ITimeSeriesChunk[] EndGetTimeSeries(System.IAsyncResult ar)
        {
            return (ITimeSeriesChunk[])typeof(CoreServices.SnapshotService).InvokeMember("EndGetTimeSeries", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ar});
        }

        /// <summary>
        /// Get Chain (synchronous)
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IChainItemCollection GetChain(IChainRequest request)
        {
            return (IChainItemCollection)typeof(CoreServices.SnapshotService).InvokeMember("GetChain", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ChainRequestFactory.Create(request) });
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
            return (IAsyncResult)typeof(CoreServices.SnapshotService).InvokeMember("BeginGetChain", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ChainRequestFactory.Create(request), requestCallback, stateObject });
        }

        /// <summary>
        /// Get Chain result
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IChainItemCollection EndGetChain(System.IAsyncResult ar)
        {
            return (IChainItemCollection)typeof(CoreServices.SnapshotService).InvokeMember("EndGetChain", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ar });
        }
        /// <summary>
        /// Wait for currency async call.
        /// </summary>
        /// <returns></returns>
        public ICurrencyCollection GetCurrencies()
        {
            return (ICurrencyCollection)typeof(CoreServices.SnapshotService).InvokeMember("GetCurrencies", System.Reflection.BindingFlags.InvokeMethod, null, this, null);
        }

        /// <summary>
        /// Asynchronous call to get currencies
        /// </summary>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetCurrencies(System.AsyncCallback requestCallback, object stateObject)
        {
            return (IAsyncResult)typeof(CoreServices.SnapshotService).InvokeMember("BeginGetCurrencies", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { requestCallback, stateObject });
        }

        /// <summary>
        ///  end async call for currency
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public ICurrencyCollection EndGetCurrencies(System.IAsyncResult ar)
        {
            return (ICurrencyCollection)typeof(CoreServices.SnapshotService).InvokeMember("EndGetCurrencies", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ar });
        }

        /// <summary>
        /// Wait for units async call.
        /// </summary>
        /// <returns></returns>
        public IUnitCollection GetUnits()
        {
            return (IUnitCollection)typeof(CoreServices.SnapshotService).InvokeMember("GetUnits", System.Reflection.BindingFlags.InvokeMethod, null, this, null);
        }

        /// <summary>
        /// Asynchronous call to get units
        /// </summary>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetUnits(System.AsyncCallback requestCallback, object stateObject)
        {
            return (IAsyncResult)typeof(CoreServices.SnapshotService).InvokeMember("BeginGetUnits", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { requestCallback, stateObject });
        }

        /// <summary>
        ///  end async call for units
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IUnitCollection EndGetUnits(System.IAsyncResult ar)
        {
            return (IUnitCollection)typeof(CoreServices.SnapshotService).InvokeMember("EndGetUnits", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ar });
        }

        /// <summary>
        /// Wait for time zone async call.
        /// </summary>
        /// <returns></returns>
        public ITimeZoneCollection GetTimeZones()
        {
            return (ITimeZoneCollection)typeof(CoreServices.SnapshotService).InvokeMember("GetTimeZones", System.Reflection.BindingFlags.InvokeMethod, null, this, null);
        }

        /// <summary>
        /// Asynchronous call to get time zones
        /// </summary>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetTimeZones(System.AsyncCallback requestCallback, object stateObject)
        {
            return (IAsyncResult)typeof(CoreServices.SnapshotService).InvokeMember("BeginGetTimeZones", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { requestCallback, stateObject });
        }

        /// <summary>
        ///  end async call for time zones
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public ITimeZoneCollection EndGetTimeZones(System.IAsyncResult ar)
        {
            return (ITimeZoneCollection)typeof(CoreServices.SnapshotService).InvokeMember("EndGetTimeZones", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ar });
        }

        /// <summary>
        /// Wait for exchanges async call.
        /// </summary>
        /// <returns></returns>
        public IExchangeCollection GetExchanges()
        {
            return (IExchangeCollection)typeof(CoreServices.SnapshotService).InvokeMember("GetExchanges", System.Reflection.BindingFlags.InvokeMethod, null, this, null);
        }

        /// <summary>
        /// Asynchronous call to get exchanges
        /// </summary>
        /// <param name="requestCallback"></param>
        /// <param name="stateObject"></param>
        /// <returns></returns>
        public System.IAsyncResult BeginGetExchanges(System.AsyncCallback requestCallback, object stateObject)
        {
            return (IAsyncResult)typeof(CoreServices.SnapshotService).InvokeMember("BeginGetExchanges", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { requestCallback, stateObject });
        }

        /// <summary>
        ///  end async call for exchanges
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IExchangeCollection EndGetExchanges(System.IAsyncResult ar)
        {
            return (IExchangeCollection)typeof(CoreServices.SnapshotService).InvokeMember("EndGetExchanges", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ar });
        }

        /// <summary>
        ///  wait for async call to get option list.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IOptionListResponse GetOptionList(IOptionListRequest request)
        {
            return (IOptionListResponse)typeof(CoreServices.SnapshotService).InvokeMember("GetOptionList", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { OptionListRequestFactory.Create(request) });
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
            return (IAsyncResult)typeof(CoreServices.SnapshotService).InvokeMember("BeginGetOptionList", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { OptionListRequestFactory.Create(request), requestCallback, stateObject });
        }

        /// <summary>
        ///  end async call for getting option list.
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IOptionListResponse EndGetOptionList(System.IAsyncResult ar)
        {
            return (IOptionListResponse)typeof(CoreServices.SnapshotService).InvokeMember("EndGetOptionList", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ar });
        }

        /// <summary>
        ///  wait for async call to get option expiry date list.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public IOptionExpiryDateCollection GetOptionExpiryDates(IOptionExpiryDateRequest request)
        {
            return (IOptionExpiryDateCollection)typeof(CoreServices.SnapshotService).InvokeMember("GetOptionExpiryDates", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { OptionExpiryDatesRequestFactory.Create(request) });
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
            return (IAsyncResult)typeof(CoreServices.SnapshotService).InvokeMember("BeginGetOptionExpiryDates", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { OptionExpiryDatesRequestFactory.Create(request), requestCallback, stateObject });
        }

        /// <summary>
        ///  end async call for getting option expiry date list.
        /// </summary>
        /// <param name="ar"></param>
        /// <returns></returns>
        public IOptionExpiryDateCollection EndGetOptionExpiryDates(System.IAsyncResult ar)
        {
            return (IOptionExpiryDateCollection)typeof(CoreServices.SnapshotService).InvokeMember("EndGetOptionExpiryDates", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ar });
        }

        /// <summary>
        /// Get QoS response
        /// </summary>
        /// <param name="request">QoSRequest object</param>
        /// <returns>IQoSResponse instance</returns>
        public IQoSResponse GetQoS(IQoSRequest request)
        {
            return (IQoSResponse)typeof(CoreServices.SnapshotService).InvokeMember("GetQoS", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { QoSRequestFactory.Create(request) });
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
            return (IAsyncResult)typeof(CoreServices.SnapshotService).InvokeMember("BeginGetQoS", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { QoSRequestFactory.Create(request), requestCallback, stateObject });
        }

        /// <summary>
        /// Get QoS response based on the BeginGetQoS call
        /// </summary>
        /// <param name="ar">IAsyncResult instance returned by BeginGetQoS</param>
        /// <returns>IQoSResponse instance</returns>
        public IQoSResponse EndGetQoS(IAsyncResult ar)
        {
            return (IQoSResponse)typeof(CoreServices.SnapshotService).InvokeMember("EndGetQoS", System.Reflection.BindingFlags.InvokeMethod, null, this, new object[] { ar });
        }
    }
}
