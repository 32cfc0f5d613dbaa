using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {

    /// <summary>
    /// ISnapshotServices interface which defines all expected DataAPI interactions and handlers
    /// </summary>
    [Guid("2D19681E-DC4E-4286-BC7D-B7024A7D6F9E")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISnapshotService {
		/// <summary>
		/// Get a quote (synchronous)
		/// </summary>
		/// <param name="request">IQuoteRequest</param>
		/// <returns>IQuoteItemCollection</returns>
		IQuoteItemDictionary GetQuote(IQuoteRequest request);

		/// <summary>
		/// Begin asynchronous quote request
		/// </summary>
		/// <param name="request">QuoteRequest</param>
		/// <param name="requestCallback">Result callback</param>
		/// <param name="stateObject">Object that will be passed to requestCallback.</param>
		/// <returns></returns>
		IAsyncResult BeginGetQuote(IQuoteRequest request, AsyncCallback requestCallback, object stateObject);

		/// <summary>
		/// End asynchronous quote call. Blocks until the quote request has been completed.
		/// </summary>
		/// <param name="ar">Result callback</param>
		/// <returns></returns>
		IQuoteItemDictionary EndGetQuote(IAsyncResult ar);

		/// <summary>
		/// Get a instrument info (synchronous)
		/// </summary>
		/// <param name="request">IInstrumentRequest</param>
		/// <returns>IInstrument</returns>
		IInstrument GetInstrument(IInstrumentRequest request);

		/// <summary>
		/// Begin asynchronous instrument info request
		/// </summary>
		/// <param name="request">InstrumentRequest</param>
		/// <param name="requestCallback">Result callback</param>
		/// <param name="stateObject">Object that will be passed to requestCallback.</param>
		/// <returns></returns>
		IAsyncResult BeginGetInstrument(IInstrumentRequest request, AsyncCallback requestCallback, object stateObject);

		/// <summary>
		/// Get a instrument info (blocking).
		/// </summary>
		/// <param name="ar">Result callback</param>
		/// <returns></returns>
		IInstrument EndGetInstrument(IAsyncResult ar);

		/// <summary>
		/// Get a time series (synchronous)
		/// </summary>
		/// <param name="request">ITimeSeriesRequest</param>
		/// <returns>Array of time series chunks</returns>
		ITimeSeriesChunk[] GetTimeSeries(ITimeSeriesRequest request);

		/// <summary>
		/// Begin asynchronous time series request
		/// </summary>
		/// <param name="request">TimeSeriesRequest</param>
		/// <param name="requestCallback">Result callback</param>
		/// <param name="stateObject">Object that will be passed to requestCallback.</param>
		/// <returns></returns>
		IAsyncResult BeginGetTimeSeries(ITimeSeriesRequest request, AsyncCallback requestCallback, object stateObject);

		/// <summary>
		/// End asynchronous time series call (blocking)
		/// </summary>
		/// <param name="ar">Result callback</param>
		/// <returns></returns>
		ITimeSeriesChunk[] EndGetTimeSeries(IAsyncResult ar);

		/// <summary>
		/// Get a option chain (synchronous)
		/// </summary>
		/// <param name="request">IChainRequest</param>
		/// <returns>IChainItemCollection of all of the data</returns>
		IChainItemCollection GetChain(IChainRequest request);

		/// <summary>
		/// Begin asynchronous chain request
		/// </summary>
		/// <param name="request">ChainRequest</param>
		/// <param name="requestCallback">Result callback</param>
		/// <param name="stateObject">Object that will be passed to requestCallback.</param>
		/// <returns></returns>
		IAsyncResult BeginGetChain(IChainRequest request, AsyncCallback requestCallback, object stateObject);

		/// <summary>
		/// End asynchronous chain call (blocking)
		/// </summary>
		/// <param name="ar">Result callback</param>
		/// <returns></returns>
		IChainItemCollection EndGetChain(IAsyncResult ar);

		/// <summary>
		/// Get Currencies (synchronous).
		/// </summary>
		/// <returns>A collection of currencies with details about each currency such as symbol, code and precision.</returns>
		ICurrencyCollection GetCurrencies();
		
		/// <summary>
		/// Begin asynchronous currency request.
		/// </summary>
		/// <param name="requestCallback">Result callback</param>
		/// <param name="stateObject">Object that will be passed to requestCallback.</param>
		/// <returns></returns>
		IAsyncResult BeginGetCurrencies(AsyncCallback requestCallback, object stateObject);
		
		/// <summary>
		/// End asynchronous currency call (blocking).
		/// </summary>
		/// <param name="ar">Result callback</param>
		/// <returns></returns>
		ICurrencyCollection EndGetCurrencies(IAsyncResult ar);

		/// <summary>
		/// Get Units (synchronous).
		/// </summary>
		/// <returns>Collection of units with their current conversion factors.</returns>
		IUnitCollection GetUnits();
		
		/// <summary>
		/// Begin asynchronous units request.
		/// </summary>
		/// <param name="requestCallback">Result callback</param>
		/// <param name="stateObject">Object that will be passed to requestCallback.</param>
		/// <returns></returns>
		IAsyncResult BeginGetUnits(AsyncCallback requestCallback, object stateObject);
		
		/// <summary>
		/// End asynchronous units call (blocking).
		/// </summary>
		/// <param name="ar">Result callback</param>
		/// <returns></returns>
		IUnitCollection EndGetUnits(IAsyncResult ar);

		/// <summary>
		/// Get Time zone list (synchronous).
		/// </summary>
		/// <returns>Time zone list.</returns>
		ITimeZoneCollection GetTimeZones();
		
		/// <summary>
		/// Begin asynchronous time zone request.
		/// </summary>
		/// <param name="requestCallback">Result callback</param>
		/// <param name="stateObject">Object that will be passed to requestCallback.</param>
		/// <returns></returns>
		IAsyncResult BeginGetTimeZones(AsyncCallback requestCallback, object stateObject);
		
		/// <summary>
		/// End time zone units call (blocking).
		/// </summary>
		/// <param name="ar">Result callback</param>
		/// <returns></returns>
		ITimeZoneCollection EndGetTimeZones(IAsyncResult ar);

		/// <summary>
		/// Get Exchange list (synchronous).
		/// </summary>
		/// <returns></returns>
		IExchangeCollection GetExchanges();
		
		/// <summary>
		/// Begin asynchronous exchange request.
		/// </summary>
		/// <param name="requestCallback">Result callback</param>
		/// <param name="stateObject">Object that will be passed to requestCallback.</param>
		/// <returns></returns>
		IAsyncResult BeginGetExchanges(AsyncCallback requestCallback, object stateObject);
		
		/// <summary>
		/// End exchange units call (blocking).
		/// </summary>
		/// <param name="ar">Result callback</param>
		/// <returns></returns>
		IExchangeCollection EndGetExchanges(IAsyncResult ar);

		/// <summary>
		/// Get Option List (synchronous).
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		IOptionListResponse GetOptionList(IOptionListRequest request);
		/// <summary>
		/// Begin asynchronous Option List request.
		/// </summary>
		/// <param name="request">OptionListRequest</param>
		/// <param name="requestCallback">Result callback</param>
		/// <param name="stateObject">Object that will be passed to requestCallback</param>
		/// <returns></returns>
		IAsyncResult BeginGetOptionList(IOptionListRequest request, AsyncCallback requestCallback, object stateObject);
		/// <summary>
		/// End Option List call (blocking)
		/// </summary>
		/// <param name="ar">Result callback</param>
		/// <returns></returns>
		IOptionListResponse EndGetOptionList(IAsyncResult ar);

		/// <summary>
		/// Get Option Expiry Dates
		/// </summary>
		/// <param name="request">IOptionExpiryDateRequest</param>
		/// <returns></returns>
		IOptionExpiryDateCollection GetOptionExpiryDates(IOptionExpiryDateRequest request);
		/// <summary>
		/// Begin asynchronous Option Expiry Date request
		/// </summary>
		/// <param name="request">OptionExpiryDateRequest</param>
		/// <param name="requestCallback">Result callback</param>
		/// <param name="stateObject">Object that will be passed to requestCallback</param>
		/// <returns></returns>
		IAsyncResult BeginGetOptionExpiryDates(IOptionExpiryDateRequest request, AsyncCallback requestCallback, object stateObject);
		/// <summary>
		/// End asynchronous Option Expiry Date call (blocking)
		/// </summary>
		/// <param name="ar">Result callback</param>
		/// <returns></returns>
		IOptionExpiryDateCollection EndGetOptionExpiryDates(IAsyncResult ar);

		/// <summary>
		/// Begin Quality of Service request (synchronous)
		/// </summary>
		/// <param name="request">QoSRequest</param>
		/// <returns></returns>
		IQoSResponse GetQoS(IQoSRequest request);
		/// <summary>
		/// Begin asynchronous quality of service request
		/// </summary>
		/// <param name="request">QoSRequest</param>
		/// <param name="requestCallback">Result callback</param>
		/// <param name="stateObject">Object that will be passed to requestCallback</param>
		/// <returns></returns>
		IAsyncResult BeginGetQoS(IQoSRequest request, AsyncCallback requestCallback, object stateObject);
		/// <summary>
		/// End asynchronous quality of service request
		/// </summary>
		/// <param name="ar">Result callback</param>
		/// <returns></returns>
		IQoSResponse EndGetQoS(IAsyncResult ar);
    }
}
