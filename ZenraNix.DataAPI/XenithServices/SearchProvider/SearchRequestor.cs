/*
 * Performs one asynchronous HTTP GET for a search subscription and hands the response stream to
 * its callback. BeginRequest moves the work to the thread pool, then builds the request inside the
 * callback's ExecuteUnderContext, which can skip it once the subscription has ended. The response
 * arrives in GetResponseCallback, again under that context, which keeps the response, optionally
 * logs it and passes the stream to RequestComplete. The response is shared state: CancelRequest
 * closes it, and it is called both by the callback and after failures.
 */
using System;
using System.Net;
using System.Threading;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    internal class SearchRequestor
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(SearchRequestor));
        private readonly ISearchRequestorCallback _requestorCallback;
        private readonly string _cookieURL;
        private readonly string _searchURL;

        /// <summary>
        /// Set in GetResponseCallback and closed by CancelRequest.
        /// </summary>
        private HttpWebResponse _httpResponse;
        private System.IO.Stream _responseStream;

        public SearchRequestor(string searchURL, string cookieURL, ISearchRequestorCallback requestorCallback)
        {
            _searchURL = searchURL;
            _cookieURL = cookieURL;
            _requestorCallback = requestorCallback;
        }

        public void BeginRequest(string requestUrl)
        {
            _logger.Debug("Searchrequester BeginRequest, search url:" + requestUrl);
            // We connect to the web service on a separate thread to keep the UI responsive...
            System.Threading.ThreadPool.QueueUserWorkItem((obj) =>
            {

            _requestorCallback.ExecuteUnderContext(() =>
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                webRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";
                // The cookie container comes from the callback, so requests made with the same
                // context share cookies.
                webRequest.CookieContainer = _requestorCallback.CookieRepository.CookieContainer;
                webRequest.AllowReadStreamBuffering = true; // DebugTraceResponse reads the stream's Length and seeks it

                _logger.Debug("Before begginig webRequestClose: url: " + requestUrl + " time: " + DateTime.Now.ToString("HH:mm:ss.fffffff") + "   thread: " + Thread.CurrentThread.ManagedThreadId);
                // Close connecttion after reading the response
                webRequest.KeepAlive = false;
                try
                {
                    // Cleared so a stream from an earlier request is not taken for this one's.
                    _responseStream = null;
                    webRequest.BeginGetResponse(new AsyncCallback(GetResponseCallback), webRequest);
                    _logger.Debug("After begginig webRequestClose: url: " + requestUrl + " time: " + DateTime.Now.ToString("HH:mm:ss.fffffff") + "   thread: " + Thread.CurrentThread.ManagedThreadId);
                }
                catch (Exception e)
                {
                    _logger.Error("Exception caught in  BeginRequest, Exception: " + e);
                    // Rethrown so the callback's ExecuteUnderContext can turn it into an error
                    // state.
                    throw;
                }
            });
            });
        }

        public void CancelRequest()
        {
            _logger.Debug("Searchrequester CancelRequest");
            // Closes the response only when there is one and IsCanceled does not report it; before
            // a response arrives this does nothing.
            if (_httpResponse != null && !_httpResponse.IsCanceled())
            {
                _httpResponse.Close();
            }
        }

        private void GetResponseCallback(IAsyncResult ar)
        {
            _logger.Debug("GetResponseCallback" + "   thread: " + Thread.CurrentThread.ManagedThreadId);
            _requestorCallback.ExecuteUnderContext(() =>
            {
                try
                {
                    lock (ar)
                    {
                        // EndGetResponse is called on the request carried in AsyncState, as passed
                        // by BeginRequest.
                        _httpResponse = (HttpWebResponse)((HttpWebRequest)ar.AsyncState).EndGetResponse(ar);
                        _responseStream = _httpResponse.GetResponseStream();
                    }
                    _logger.Debug("_responseStream length:" + _responseStream.Length);
                    DebugTraceResponse();
                    _requestorCallback.RequestComplete(_responseStream);
                }
                catch (DataAccessException x)
                {
                    _logger.Error("Error in GetResponseCallback", x);
                    CancelRequest();
                    throw;
                }
                catch (Exception x)
                {
                    _logger.Error("Error in GetResponseCallback", x);
                    CancelRequest();
                    throw new DataAccessException("Error in getting response", x, DataAccessErrorType.ServerError, x.Message);
                }
            });
        }

        /// <summary>
        /// Runs only with debug logging on. A response under 4096 bytes, for example 1200 bytes, is
        /// read whole, decoded as UTF-8 and logged; 4096 bytes or more is only noted. The stream is
        /// rewound before and after reading so RequestComplete still gets it from the start, which
        /// needs the buffered, seekable stream set up in BeginRequest.
        /// </summary>
        private void DebugTraceResponse()
            {
            if (_responseStream != null && _logger.IsDebugEnabled)
                {
                // Log small responses in full when debugging
                if (_responseStream.Length < 4096)
                {
                        byte[] buffer = new byte[(int)_responseStream.Length];

                        _responseStream.Seek(0, System.IO.SeekOrigin.Begin);
                        _responseStream.Read(buffer, 0, buffer.Length);
                        _responseStream.Seek(0, System.IO.SeekOrigin.Begin);

                        string response = System.Text.Encoding.UTF8.GetString(buffer).Trim();

                        _logger.Debug("Response :\r\n" + response);
                    }
                    else
                    {
                        _logger.Debug("Response stream is too big to be logged. It will not be logged to keep the file smaller.");
                    }
                }
            }
        }
}
