using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xunit;
using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;
using ZenraNix.DataAPI.XenithServices.TSI6Provider;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
using SingleThreadContext = ZenraNix.DataAPI.Tests.SubscriptionChainTests.SingleThreadContext;

namespace ZenraNix.DataAPI.Tests
{
    /// <summary>
    /// The start: Connect brings the library's providers up to Ready, and the rules of the connection.
    /// </summary>
    [Collection("Desktop")]
    public class DataManagerTests
    {
        private readonly DataManagerFixture _fixture;

        public DataManagerTests(DataManagerFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void Connect_ReachesReadyOnTheCallersContext_AndReportsTheNetwork()
        {
            using (var context = new SingleThreadContext())
            {
                bool onContext = false;
                var network = new System.Collections.Concurrent.BlockingCollection<DataManagerNetworkState>();
                DataManagerNetworkStateChangedEventHandler networkHandler = (sender, e) => network.Add(e.NetworkState);
                DataManagerStateChangedEventHandler contextHandler = (sender, e) => onContext |= e.State == DataManagerState.Ready && context.IsCurrent;
                _fixture.Manager.NetworkConnectivityStateChanged += networkHandler;
                _fixture.Manager.StateChanged += contextHandler;
                try
                {
                    System.Collections.Concurrent.BlockingCollection<IDataManagerStateChangedArgs> states = null;
                    context.Run(() => states = _fixture.Reconnect(null, DataManagerFixture.Configuration(), context));
                    IDataManagerStateChangedArgs ready = DataManagerFixture.Take(states);

                    Assert.Equal((DataManagerState.Ready, DataManagerState.Ready, null), (ready.State, _fixture.Manager.State, _fixture.Manager.DataProviderException));
                    Assert.True(network.TryTake(out var available, 5000));
                    Assert.Equal(DataManagerNetworkState.Available, available);
                    context.Run(() => { });
                    Assert.True(onContext, "Ready did not arrive on the caller's context");
                }
                finally
                {
                    _fixture.Manager.NetworkConnectivityStateChanged -= networkHandler;
                    _fixture.Manager.StateChanged -= contextHandler;
                }
            }
        }

        [Fact]
        public void Connect_WithoutHost_FailsAndLeavesTheConnectionAsItIs()
        {
            var configuration = DataManagerFixture.Configuration();
            configuration.LegacyConfiguration.Host = null;

            var ex = Assert.Throws<DataAccessException>(() => _fixture.Manager.Connect(configuration));

            Assert.Equal("Configuration parameter 'Host' is missing.", ex.Message);
            Assert.Equal(DataManagerState.Ready, _fixture.Manager.State);
        }

        [Fact]
        public void Connect_OfAUserTheDesktopReportsSignedOut_EndsInErrorNotReady()
        {
            try
            {
                var states = _fixture.Reconnect(DataManagerFixture.EditedSettings(text => text.Replace("signedin=jane.doe", "signedin=")), DataManagerFixture.Configuration());

                Assert.True(SpinWait.SpinUntil(() => _fixture.Manager.State == DataManagerState.Error, 10000), "state " + _fixture.Manager.State);
                Assert.Equal(("No user is signed in to the desktop.", DataAccessErrorType.AuthorizationFailed), (_fixture.Manager.DataProviderException.Message, _fixture.Manager.DataProviderException.ErrorType));
                Assert.DoesNotContain(states, e => e.State == DataManagerState.Ready);
            }
            finally
            {
                _fixture.Restore();
            }
        }

        [Fact]
        public void Connect_OfAUserWithoutTheEntitlement_EndsInError()
        {
            try
            {
                _fixture.Reconnect(DataManagerFixture.EditedSettings(text => text.Replace("signedin=jane.doe", "signedin=jim.poe")), DataManagerFixture.Configuration());

                Assert.True(SpinWait.SpinUntil(() => _fixture.Manager.State == DataManagerState.Error, 10000), "state " + _fixture.Manager.State);
                Assert.Equal("The signed-in user is not entitled to the Data API.", _fixture.Manager.DataProviderException.Message);
            }
            finally
            {
                _fixture.Restore();
            }
        }

        [Fact]
        public void Connect_WithoutTheDesktopsTSIConfiguration_EndsInTheTSIError()
        {
            try
            {
                _fixture.Reconnect(DataManagerFixture.EditedSettings(text => text.Replace("/TSI6/CONFIGURATION=", "#")), DataManagerFixture.Configuration());
                Assert.True(SpinWait.SpinUntil(() => _fixture.Manager.State == DataManagerState.Error, 10000), "state " + _fixture.Manager.State);
                using (var wrapper = new EikonBusWrapper())
                {
                    var consumer = new EikonBusConsumer(wrapper);
                    consumer.Connect();
                    var connection = new ConnectionSubscriptionTSI("ZenraNix.DataAPI.Tests", false, consumer);
                    connection.Subscribe(null);
                    consumer.Disconnect();

                    Assert.Equal(SubscriptionState.Error, connection.State);
                }
            }
            finally
            {
                _fixture.Restore();
            }
        }

        [Fact]
        public void Close_ClosesTheProviders_SoRequestsAreClosed()
        {
            try
            {
                _fixture.Manager.Close();

                var ex = Assert.IsAssignableFrom<IDataAccessException>(Assert.ThrowsAny<Exception>(() => _fixture.Snapshots.GetCurrencies()));
                Assert.Equal("Subscription closed", ex.Message);
                Assert.Equal(0, PixlHost.Start().SessionCount);
            }
            finally
            {
                _fixture.Restore();
            }
        }

        [Fact]
        public void Snapshot_ThatCannotComplete_EndsWithTheTimeOutAfterTheConfiguredTime()
        {
            var watch = Stopwatch.StartNew();

            // the DLY feed is down: its request waits for it
            Assert.Throws<TimeoutException>(() => _fixture.Snapshots.GetTimeSeries(new TimeSeriesProviderTests.Request { Feed = "DLY" }));

            Assert.InRange(watch.ElapsedMilliseconds, DataManagerFixture.SnapshotTimeout - 100, DataManagerFixture.SnapshotTimeout + 2000);
        }

        [Fact]
        public void BeginEndForms_AnswerAsTheGetForms()
        {
            IAsyncResult timeSeries = _fixture.Snapshots.BeginGetTimeSeries(new TimeSeriesProviderTests.Request(), null, null);
            IAsyncResult quote = _fixture.Snapshots.BeginGetQuote(new QuoteRequest { Symbol = "MSFT.O" }, null, null);
            IAsyncResult options = _fixture.Snapshots.BeginGetOptionExpiryDates(new OptionExpiryDateRequest { Symbol = "MSFT.O" }, null, null);

            Assert.Equal(_fixture.Snapshots.GetTimeSeries(new TimeSeriesProviderTests.Request()).Sum(c => c.Count), _fixture.Snapshots.EndGetTimeSeries(timeSeries).Sum(c => c.Count));
            Assert.Equal(_fixture.Snapshots.GetQuote(new QuoteRequest { Symbol = "MSFT.O" }).Count, _fixture.Snapshots.EndGetQuote(quote).Count);
            Assert.Equal(_fixture.Snapshots.GetOptionExpiryDates(new OptionExpiryDateRequest { Symbol = "MSFT.O" }).Count, _fixture.Snapshots.EndGetOptionExpiryDates(options).Count);
        }
    }
}
