using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Xunit;
using ZenraNix.DataAPI.COM;

namespace ZenraNix.DataAPI.Tests
{
    /// <summary>
    /// The COM facade, called from .NET as a COM client calls it, over the connected TimeSeriesDataManager: a COM sink
    /// takes every event of a source interface, and so do these.
    /// </summary>
    [Collection("Desktop")]
    public class ComFacadeTests
    {
        private readonly DataManagerFixture _fixture;

        public ComFacadeTests(DataManagerFixture fixture)
        {
            _fixture = fixture;
        }

        // The events of a subscription created by a caller without a SynchronizationContext (not xunit's, which would wait for them).
        private static BlockingCollection<object> Events()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            return new BlockingCollection<object>();
        }

        private static T Next<T>(BlockingCollection<object> events)
        {
            for (object e; events.TryTake(out e, 10000);)
                if (e is T found) return found;
            throw new TimeoutException("no " + typeof(T).Name);
        }

        [Fact]
        public void Subscriptions_DeliverToAClientThatHandlesOnlyTheirData()
        {
            BlockingCollection<object>[] events = { Events(), Events(), Events(), Events() };
            var quote = new COM.QuoteSubscription();
            var chain = new COM.ChainSubscription();
            var feeds = new COM.FeedSubscription();
            var instrument = new COM.InstrumentSubscription();
            quote.DataLoaded += (sender, e) => events[0].Add(e.Data);
            chain.DataLoaded += (sender, e) => events[1].Add(e.Data);
            feeds.DataLoaded += (sender, e) => events[2].Add(e.Data);
            instrument.DataLoaded += (sender, e) => events[3].Add(e.Data);
            quote.Subscribe(new QuoteRequest { Symbol = "VOD.L" });
            chain.Subscribe(new ChainRequest { Symbol = "0#UKX.L" });
            feeds.Subscribe();
            instrument.Subscribe(new InstrumentRequest("VOD.L") { Feed = "IDN" });

            Assert.NotNull(Next<IQuoteResponse>(events[0]));
            Assert.NotNull(Next<IChainItem>(events[1]));
            Assert.NotNull(Next<IFeedCollection>(events[2]));
            Assert.NotNull(Next<IInstrument>(events[3]));
            quote.Close();
            chain.Close();
            feeds.Close();
            instrument.Close();
        }

        [Fact]
        public void ObjectSafety_ClaimsNoSafetyForUntrustedScripts()
        {
            IObjectSafety safety = new COM.QuoteSubscription();
            Guid dispatch = new Guid("00020400-0000-0000-C000-000000000046");
            int supported;
            int enabled;
            safety.GetInterfaceSafetyOptions(ref dispatch, out supported, out enabled);

            Assert.Equal((0, 0), (supported, enabled));
            Assert.NotEqual(0, safety.SetInterfaceSafetyOptions(ref dispatch, 1, 1));
        }

        [Fact]
        public void SnapshotService_AnswersAsTheCore()
        {
            var com = new COM.SnapshotService();
            ISnapshotService core = _fixture.Snapshots;
            var request = new TimeSeriesProviderTests.Request { Symbol = "VOD.L" };

            Assert.Equal(core.GetQuote(new QuoteRequest { Symbol = "VOD.L" })["ASK"].Value, com.GetQuote(new QuoteRequest { Symbol = "VOD.L" })["ASK"].Value);
            Assert.Equal(core.GetTimeSeries(request).SelectMany(c => c.Last.Take(c.Count)), com.GetTimeSeries(request).SelectMany(c => c.Last.Take(c.Count)));
            Assert.Equal(core.GetChain(new ChainRequest { Symbol = "0#UKX.L" }).Cast<IChainItem>().Select(i => i.Symbol), com.GetChain(new ChainRequest { Symbol = "0#UKX.L" }).Cast<IChainItem>().Select(i => i.Symbol));
            Assert.Equal(core.GetExchanges().Cast<IExchange>().Select(x => x.ShortName), com.GetExchanges().Cast<IExchange>().Select(x => x.ShortName));
        }

        [Fact]
        public void QuoteSubscription_DeliversTheImageThenUpdates_UntilClosed()
        {
            var events = Events();
            var subscription = new COM.QuoteSubscription();
            subscription.StateChanged += (sender, e) => events.Add(e.State);
            subscription.DataLoaded += (sender, e) => events.Add(e.Data);
            subscription.DataStatusChanged += (sender, e) => events.Add(e.Status);
            subscription.Subscribe(new QuoteRequest { Symbol = "AAPL.O" });
            IQuoteResponse image = Next<IQuoteResponse>(events);
            PixlHost.SetField("AAPL.O", "TRDPRC_1", "245.10");
            IQuoteResponse update = Next<IQuoteResponse>(events);
            subscription.Close();
            PixlHost.SetField("AAPL.O", "TRDPRC_1", "245.20");
            Thread.Sleep(500);

            Assert.Equal((true, 244.60), (image.IsImage, image.QuoteItems["TRDPRC_1"].Value));
            Assert.Equal((false, 245.10), (update.IsImage, update.QuoteItems["TRDPRC_1"].Value));
            Assert.DoesNotContain(events, e => e is IQuoteResponse);
        }

        [Fact]
        public void TimeSeriesSubscription_DeliversTheHistory()
        {
            var events = Events();
            var subscription = new COM.TimeSeriesSubscription();
            subscription.StateChanged += (sender, e) => events.Add(e.State);
            subscription.DataLoaded += (sender, e) => events.Add(e.Data);
            subscription.DataStatusChanged += (sender, e) => events.Add(e.Status);
            subscription.Subscribe(new TimeSeriesProviderTests.Request { Interval = new Interval(IntervalType.Monthly, 1) });
            ITimeSeriesChunk chunk = Next<ITimeSeriesChunk>(events);
            subscription.Close();

            Assert.Equal(new[] { new DateTime(2025, 1, 31), new DateTime(2025, 2, 14) }, chunk.Date.Take(chunk.Count));
        }

        [Fact]
        public void ChainSubscription_DeliversTheItems()
        {
            var events = Events();
            var subscription = new COM.ChainSubscription();
            subscription.StateChanged += (sender, e) => events.Add(e.State);
            subscription.DataLoaded += (sender, e) => events.Add(e.Data);
            subscription.DataStatusChanged += (sender, e) => events.Add(e.Status);
            subscription.Subscribe(new ChainRequest { Symbol = "0#UKX.L" });
            var items = new[] { Next<IChainItem>(events), Next<IChainItem>(events), Next<IChainItem>(events) };
            subscription.Close();

            Assert.Equal(new[] { "VOD.L", "BARC.L", "HSBA.L" }, items.Select(i => i.Symbol));
        }

        [Fact]
        public void FeedSubscription_DeliversTheFeeds()
        {
            var events = Events();
            var subscription = new COM.FeedSubscription();
            subscription.StateChanged += (sender, e) => events.Add(e.State);
            subscription.DataLoaded += (sender, e) => events.Add(e.Data);
            subscription.DataStatusChanged += (sender, e) => events.Add(e.Status);
            subscription.Subscribe();
            IFeedCollection feeds = Next<IFeedCollection>(events);
            subscription.Close();

            Assert.Equal(new[] { "IDN", "TSIH", "DLY" }, feeds.Cast<IFeed>().Select(f => f.Name));
        }

        [Fact]
        public void InstrumentSubscription_DeliversTheInstrument()
        {
            var events = Events();
            var subscription = new COM.InstrumentSubscription();
            subscription.StateChanged += (sender, e) => events.Add(e.State);
            subscription.DataLoaded += (sender, e) => events.Add(e.Data);
            subscription.DataStatusChanged += (sender, e) => events.Add(e.Status);
            subscription.Subscribe(new InstrumentRequest("VOD.L") { Feed = "IDN" });
            IInstrument instrument = Next<IInstrument>(events);
            subscription.Close();

            Assert.Equal(("Vodafone Group PLC", "LSE"), (instrument.Name, instrument.Exchange));
        }
    }
}
