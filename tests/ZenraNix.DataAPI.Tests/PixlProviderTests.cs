using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Service = ZenraNix.DataAPI.SubscriptionService.SubscriptionService;

namespace ZenraNix.DataAPI.Tests
{
    /// <summary>
    /// Quotes, chains and QoS through the PIXL provider of the connected TimeSeriesDataManager (the PIXL wrappers' native client over
    /// the stand-in of stubs/PIXL), and the rules they rest on, with values from stubs/data/pixl.
    /// </summary>
    [Collection("Desktop")]
    public class PixlProviderTests
    {
        private readonly DataManagerFixture _fixture;

        public PixlProviderTests(DataManagerFixture fixture)
        {
            _fixture = fixture;
        }

        private ISnapshotService Snapshots { get { return _fixture.Snapshots; } }
        private Service Subscriptions { get { return _fixture.Subscriptions; } }

        private static T Next<T>(BlockingCollection<object> events)
        {
            for (object e; events.TryTake(out e, 10000);)
                if (e is T found) return found;
            throw new TimeoutException("no " + typeof(T).Name);
        }

        #region Quotes, chains, QoS

        [Fact]
        public void Quote_ImageThenAnUpdateOfTheChangedFields()
        {
            var events = new BlockingCollection<object>();
            var statuses = new ConcurrentQueue<DataStatus>();
            IQuoteSubscription subscription = Subscriptions.CreateQuoteSubscription();
            subscription.DataLoaded += (sender, e) => events.Add(e.Data);
            subscription.DataStatusChanged += (sender, e) => statuses.Enqueue(e.Status);
            subscription.Subscribe(new QuoteRequest { Symbol = "EUR=" });
            IQuoteResponse image = Next<IQuoteResponse>(events);
            PixlHost.SetField("EUR=", "BID", "1.0501");
            IQuoteResponse update = Next<IQuoteResponse>(events);
            subscription.Close();

            Assert.True(image.IsImage);
            Assert.Equal(new[] { "ASK", "BID", "DSPLY_NAME", "VALUE_TS1" }, image.QuoteItems.Keys.OrderBy(k => k));
            Assert.Equal((1.0489, "EURO", new DateTime(2025, 2, 14, 21, 0, 0)), (image.QuoteItems["BID"].Value, image.QuoteItems["DSPLY_NAME"].Value, image.QuoteItems["VALUE_TS1"].Value));
            Assert.False(update.IsImage);
            Assert.Equal(("BID", 1.0501), (update.QuoteItems.Keys.Single(), update.QuoteItems["BID"].Value));
            Assert.Equal(new[] { DataStatus.Live }, statuses);
        }

        [Fact]
        public void GetQuote_ReturnsTheImageOfTheRequestedFields()
        {
            IQuoteItemDictionary quote = Snapshots.GetQuote(new QuoteRequest { Symbol = "MSFT.O", Fields = new[] { "BID", "ACVOL_1", "NEWS", "NOPE" } });

            Assert.Equal(new[] { "ACVOL_1", "BID", "NEWS" }, quote.Keys.OrderBy(k => k));
            Assert.Equal((DataType.Double, 21473412.0, false), (quote["ACVOL_1"].Type, quote["ACVOL_1"].Value, quote["ACVOL_1"].IsNA));
            Assert.True(quote["NEWS"].IsNA);
        }

        [Fact]
        public void Chain_ItemsInOrderThenComplete_ThenItsAddedChangedAndRemovedItems()
        {
            var events = new BlockingCollection<object>();
            IChainSubscription subscription = Subscriptions.CreateChainSubscription();
            subscription.DataLoaded += (sender, e) => events.Add(e);
            subscription.StateChanged += (sender, e) => events.Add(e.State);
            subscription.Subscribe(new ChainRequest { Symbol = "0#TECH.O" });
            var loaded = new List<IChainDataLoadEventArgs>();
            for (object e; events.TryTake(out e, 10000) && !Equals(e, SubscriptionState.Connected);)
                if (e is IChainDataLoadEventArgs item) loaded.Add(item);
            PixlHost.SetChainItem("0#TECH.O", 1, "AMZN.O");
            PixlHost.SetChainItem("0#TECH.O", 4, "META.O");
            PixlHost.SetChainItem("0#TECH.O", 3, null);
            var changes = new[] { Next<IChainDataLoadEventArgs>(events), Next<IChainDataLoadEventArgs>(events), Next<IChainDataLoadEventArgs>(events) };
            subscription.Close();

            Assert.Equal(new[] { "Add 0 MSFT.O", "Add 1 AAPL.O", "Add 2 NVDA.O", "Add 3 GOOGL.O" }, loaded.Select(e => e.UpdateType + " " + e.Data.Index + " " + e.Data.Symbol));
            Assert.Equal(new[] { "Update 1 AMZN.O", "Add 4 META.O", "Remove 3 " }, changes.Select(e => e.UpdateType + " " + e.Data.Index + " " + e.Data.Symbol));
        }

        [Fact]
        public void GetChain_ReturnsTheChainsItems()
        {
            IChainItemCollection chain = Snapshots.GetChain(new ChainRequest { Symbol = "0#UKX.L" });

            Assert.Equal(new[] { "VOD.L", "BARC.L", "HSBA.L" }, chain.Cast<IChainItem>().Select(i => i.Symbol));
        }

        [Fact]
        public void GetQoS_IsDelayedForADelayedSymbolOnly()
        {
            Assert.True(Snapshots.GetQoS(new QoSRequest { Symbol = "VOD.L" }).IsDelayed);
            Assert.False(Snapshots.GetQoS(new QoSRequest { Symbol = "MSFT.O" }).IsDelayed);
        }

        #endregion

        #region The rules

        [Fact]
        public void UnknownSymbols_QuoteIsClosed_ChainAndQoSFailWithInvalidSymbol()
        {
            var quote = Assert.IsAssignableFrom<IDataAccessException>(Assert.ThrowsAny<Exception>(() => Snapshots.GetQuote(new QuoteRequest { Symbol = "NOPE.X" })));
            var chain = Assert.IsAssignableFrom<IDataAccessException>(Assert.ThrowsAny<Exception>(() => Snapshots.GetChain(new ChainRequest { Symbol = "0#NOPE" })));
            var qos = Assert.IsAssignableFrom<IDataAccessException>(Assert.ThrowsAny<Exception>(() => Snapshots.GetQoS(new QoSRequest { Symbol = "NOPE.X" })));

            Assert.Equal("Subscription closed", quote.Message);
            Assert.Equal((DataAccessErrorType.InvalidSymbol, "Error Getting chain for Code: The requested Item is not available."), (chain.ErrorType, chain.Message));
            Assert.Equal(DataAccessErrorType.InvalidSymbol, qos.ErrorType);
        }

        [Fact]
        public void Quote_ClosesWhenItsRecordEnds()
        {
            var events = new BlockingCollection<object>();
            IQuoteSubscription subscription = Subscriptions.CreateQuoteSubscription();
            subscription.DataLoaded += (sender, e) => events.Add(e.Data);
            subscription.StateChanged += (sender, e) => events.Add(e.State);
            subscription.Subscribe(new QuoteRequest { Symbol = "BARC.L" });
            Next<IQuoteResponse>(events);
            PixlHost.RemoveItem("BARC.L");
            SubscriptionState state;
            do state = Next<SubscriptionState>(events); while (state == SubscriptionState.Connected);
            subscription.Close();

            Assert.Equal(SubscriptionState.Closed, state);
        }

        #endregion
    }

    /// <summary>
    /// With the file-subscription setting on, the real-time provider is served from the files of the folder it names.
    /// </summary>
    [Collection("Desktop")]
    public class PixlClientFileTests
    {
        private readonly DataManagerFixture _fixture;

        public PixlClientFileTests(DataManagerFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void FileSubscription_ServesTheFolderTheSettingNames()
        {
            string folder = Directory.CreateTempSubdirectory("pixl-").FullName;
            foreach (string file in Directory.GetFiles(PixlData.FindFolder()))
            {
                File.WriteAllText(Path.Combine(folder, Path.GetFileName(file)), File.ReadAllText(file).Replace("MSFT.O,ASK,397.61", "MSFT.O,ASK,2.5"));
            }
            Environment.SetEnvironmentVariable(ZenraNix.DataAPI.Common.Configuration.FILE_SUBSCRIPTION_FOLDER, folder);
            try
            {
                Assert.Equal(DataManagerState.Ready, DataManagerFixture.Take(_fixture.Reconnect(null, DataManagerFixture.Configuration())).State);
                Assert.Equal(2.5, _fixture.Snapshots.GetQuote(new QuoteRequest { Symbol = "MSFT.O" })["ASK"].Value);
            }
            finally
            {
                Environment.SetEnvironmentVariable(ZenraNix.DataAPI.Common.Configuration.FILE_SUBSCRIPTION_FOLDER, null);
                _fixture.Restore();
                Directory.Delete(folder, true);
            }
        }
    }
}
