/*
 * Bridges a SearchRequestor to the subscription base for search requests. MakeRequest marks the
 * subscription Requesting and starts the HTTP call with a URL built by the subclass. The requestor
 * calls back through ExecuteUnderContext, which runs work only while the state is neither Error
 * nor Closed, and through RequestComplete, which parses the stream, sends the result and marks the
 * subscription Connected. One lock object serialises requesting, closing and all callback work.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using System;
using System.IO;
using ZenraNix.DataAPI.Common;

namespace ZenraNix.DataAPI.XenithServices.SearchProvider
{
    internal abstract class SearchSubscriptionBase<TRequest, TDataLoadEventArgs> : SubscriptionBase<TRequest, TDataLoadEventArgs>, ISearchRequestorCallback
    {
        /// <summary>
        /// Fallback cookie store; being static in a generic class, there is one per combination of
        /// type arguments, shared by all such instances.
        /// </summary>
        private static ICookieRepository s_cookieRepository = new CookieContainerCookieRepository();
        private object _lock = new Object();
        private String _uuid;
        private String _searchURL;
        private SearchRequestor _searchRequestor;

        public SearchSubscriptionBase(string uuid, string searchURL, String cookieURL)
        {
            _uuid = uuid;
            _searchURL = searchURL;
            _searchRequestor = new SearchRequestor(searchURL, cookieURL, this);
        }

        protected override void MakeRequest(TRequest request)
        {
            lock (_lock)
            {
                SetState(SubscriptionState.Requesting);
                _searchRequestor.BeginRequest(CreateRequestUrl(request, _searchURL, _uuid));
            }  
        }

        protected override void OnClose()
        {
            lock (_lock)
            {
                _searchRequestor.CancelRequest();
                SetState(SubscriptionState.Closed);
            }
        }

        protected abstract string CreateRequestUrl(TRequest request, string searchUrl, string uuid);

        #region ISearchRequestorCallback Members

        /// <summary>
        /// Runs inside ExecuteUnderContext, so it holds the lock and a ParseData failure becomes an
        /// error state. The response is cancelled after parsing and before the data is sent.
        /// </summary>
        void ISearchRequestorCallback.RequestComplete(Stream stream)
        {
            SetState(SubscriptionState.Loading);

            TDataLoadEventArgs myArgs = ParseData(stream);
            _searchRequestor.CancelRequest();
            SendData(myArgs);

            SetState(SubscriptionState.Connected);
        }

        /// <summary>
        /// Returns true only when the action ran to the end; a skipped action or one that threw
        /// returns false, and in both cases the request is cancelled.
        /// </summary>
        bool ISearchRequestorCallback.ExecuteUnderContext(System.Action action)
        {
            bool executed = false;
            ExecuteUnderLoggerContext(() =>
                {
                    lock (_lock)
                    {
                        try
                        {
                            if (CheckState() == true)
                            {
                                action();
                                executed = true;
                            }
                            else
                                _searchRequestor.CancelRequest();
                        }
                        catch(DataAccessException x)
                        {
                            SetState(x);
                            _searchRequestor.CancelRequest();
                        }
                        catch (Exception x)
                        {
                            SetState(new DataAccessException("Error calling search service", x, DataAccessErrorType.UnexpectedError, x.Message));
                            _searchRequestor.CancelRequest();
                        }
                    }
                });

            return executed;
        }

        /// <summary>
        /// Prefers the cookie store of the subclass's request context and falls back to the shared
        /// static one.
        /// </summary>
        ICookieRepository ISearchRequestorCallback.CookieRepository
        {
            get
            {
                var cookieRepository = GetCookieRepository();
                if (cookieRepository == null)
                    cookieRepository = s_cookieRepository;
                return cookieRepository;
            }
        }

        #endregion

        abstract protected TDataLoadEventArgs ParseData(Stream stream);

        private bool CheckState()
        {
            if (this.State == SubscriptionState.Error || this.State == SubscriptionState.Closed)
                return false;
            return true;
        }

        /// <summary>
        /// Lazily puts a new cookie store into an empty context. If the context already holds
        /// something that is not an ICookieRepository, the cast yields null and the shared store is
        /// used.
        /// </summary>
        protected ICookieRepository GetCookieRepository()
        {
            OptionListRequestContext context = GetRequestContext();
            if (context != null)
            {
                if (context.Context == null)
                    context.Context = new CookieContainerCookieRepository();
                return context.Context as ICookieRepository; 
            }

            return null;
        }

        abstract protected OptionListRequestContext GetRequestContext();
    }
}
