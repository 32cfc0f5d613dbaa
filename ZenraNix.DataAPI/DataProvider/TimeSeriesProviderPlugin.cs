/*
 * Bundles four provider factories into one plugin object: authorization, time series, real-time
 * and search. They are supplied once through the constructor and exposed read-only, because every
 * setter is private and only the constructor calls them. Nothing is checked on the way in. A null
 * factory is stored as null and only shows up when a caller reads and uses that property.
 */
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.DataProvider
{
    internal class TimeSeriesProviderPlugin : ITimeSeriesProviderPlugin
    {
        private IAuthorizationProviderFactory _authorizationProviderFactory;

        private ITimeSeriesProviderFactory _timeSeriesProviderFactory;

        private IRealTimeProviderFactory _realTimeProviderFactory;

        private ISearchProviderFactory _searchProviderFactory;


        /// <summary>
        /// The four factories are positional, but each has its own interface type, so the compiler
        /// rejects swapped arguments.
        /// </summary>
        public TimeSeriesProviderPlugin(
            IAuthorizationProviderFactory authorizationProviderFactory,
            ITimeSeriesProviderFactory timeSeriesProviderFactory,
            IRealTimeProviderFactory realtimeProviderFactory,
            ISearchProviderFactory searchProviderFactory)
        {
            this.AuthorizationProviderFactory = authorizationProviderFactory;
            this.TimeSeriesProviderFactory = timeSeriesProviderFactory;
            this.RealTimeProviderFactory = realtimeProviderFactory;
            this.SearchProviderFactory = searchProviderFactory;
        }


        public IAuthorizationProviderFactory AuthorizationProviderFactory
        {
            get
            {
                return this._authorizationProviderFactory;
            }

            // The private setter keeps the factory fixed after construction for code outside this
            // class. The other three properties follow the same pattern.
            private set
            {
                this._authorizationProviderFactory = value;
            }
        }

        public ITimeSeriesProviderFactory TimeSeriesProviderFactory
        {
            get
            {
                return this._timeSeriesProviderFactory;
            }

            private set
            {
                this._timeSeriesProviderFactory = value;
            }
        }

        public IRealTimeProviderFactory RealTimeProviderFactory
        {
            get
            {
                return this._realTimeProviderFactory;
            }

            private set
            {
                this._realTimeProviderFactory = value;
            }
        }

        public ISearchProviderFactory SearchProviderFactory
        {
            get
            {
                return this._searchProviderFactory;
            }

            private set
            {
                this._searchProviderFactory = value;
            }
        }
    }
}
