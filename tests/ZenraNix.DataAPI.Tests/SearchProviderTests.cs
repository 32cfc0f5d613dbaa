using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Stubs.Desktop;
using Stubs.Search;
using Xunit;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.SearchProvider;
using Service = ZenraNix.DataAPI.SubscriptionService.SubscriptionService;
using Snapshot = ZenraNix.DataAPI.SnapshotService.SnapshotService;

namespace ZenraNix.DataAPI.Tests
{
    /// <summary>
    /// The desktop and search service stand-ins, the search provider from SearchProviderFactory (connected),
    /// handed to 002's SubscriptionService with SnapshotService over it: once for the class.
    /// </summary>
    public sealed class SearchProviderFixture : IDisposable
    {
        private readonly DesktopStandIn _desktop = new DesktopStandIn();
        private readonly SearchStandIn _search = new SearchStandIn();
        private readonly SearchProviderFactory _factory = new SearchProviderFactory();
        internal readonly ISearchProvider Provider;
        internal readonly Snapshot Snapshots;

        public SearchProviderFixture()
        {
            _desktop.Start();
            _search.Start();
            Provider = _factory.CreateSearchProvider();
            var connected = new ManualResetEventSlim();
            Provider.StateChanged += (sender, e) => { if (e.State == DataManagerState.Connected) connected.Set(); };
            Provider.Connect();
            Assert.True(connected.Wait(10000), "provider state " + Provider.State + " " + Provider.Exception?.Message);
            var subscriptions = new Service();
            subscriptions.SetSearchProvider(Provider);
            subscriptions.SetSearchDataManagerState(DataManagerState.Connected);
            Snapshots = new Snapshot(subscriptions, subscriptions);
        }

        public void Dispose()
        {
            Provider.Close();
            _factory.ReleaseSearchProvider(Provider);
            _search.Stop();
            _desktop.Stop();
        }
    }

    /// <summary>
    /// Option lists and expiry dates through the search provider, expected values computed from stubs/data/search/options.csv.
    /// </summary>
    [Collection("Desktop")]
    public class SearchProviderTests : IClassFixture<SearchProviderFixture>
    {
        private readonly SearchProviderFixture _fixture;

        // options.csv columns: UnderlyingQuoteRIC, RIC, CommonName, ExpiryDate, StrikePrice, CallPutOption, PeriodicityCode
        private static readonly List<string[]> Options = File.ReadLines(Path.Combine(SearchStandIn.FindFolder(), "search", "options.csv"))
            .Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Skip(1).Select(l => l.Split(',')).ToList();
        private static readonly Dictionary<string, OptionPeriodicity> Periodicities = new Dictionary<string, OptionPeriodicity>
        {
            ["D"] = OptionPeriodicity.Daily, ["W"] = OptionPeriodicity.Weekly, ["M"] = OptionPeriodicity.Monthly, ["Q"] = OptionPeriodicity.Quarterly
        };

        public SearchProviderTests(SearchProviderFixture fixture)
        {
            _fixture = fixture;
        }

        // A caller without a SynchronizationContext (not xunit's, whose few threads a blocked Get... would hold): events come on the pool.
        private Snapshot Snapshots { get { SynchronizationContext.SetSynchronizationContext(null); return _fixture.Snapshots; } }

        private static List<string[]> Of(string underlying) { return Options.Where(o => o[0] == underlying).ToList(); }

        private static DateTime Expiry(string[] option) { return DateTime.ParseExact(option[3], "yyyy-MM-dd", CultureInfo.InvariantCulture); }

        private IEnumerable<string> Symbols(OptionListRequest request) { return Snapshots.GetOptionList(request).OptionList.Cast<IOptionItem>().Select(o => o.Symbol); }

        [Fact]
        public void OptionList_IsTheOptionsOfTheUnderlying()
        {
            IOptionListResponse response = Snapshots.GetOptionList(new OptionListRequest { Symbol = "MSFT.O", ExpiryStart = DateTime.MinValue, ExpiryEnd = DateTime.MaxValue });

            var expected = Of("MSFT.O").Select(o => (o[1], o[2], Expiry(o), double.Parse(o[4], CultureInfo.InvariantCulture), Enum.Parse<OptionType>(o[5]), Periodicities[o[6]])).ToList();
            Assert.Equal(expected, response.OptionList.Cast<IOptionItem>().Select(o => (o.Symbol, o.Title, o.ExpirationDate, o.StrikePrice, o.OptionType, o.Periodicity)));
            Assert.Equal(expected.Count, response.TotalRecords);
        }

        [Fact]
        public void OptionExpiryDates_AreTheDistinctExpiryDatesOfTheUnderlying_WithTheirCounts()
        {
            IOptionExpiryDateCollection dates = Snapshots.GetOptionExpiryDates(new OptionExpiryDateRequest { Symbol = "MSFT.O" });

            var expected = Of("MSFT.O").GroupBy(Expiry).OrderBy(g => g.Key).Select(g => (g.Key, g.Count()));
            Assert.Equal(expected, dates.Cast<IOptionExpiryDateItem>().Select(d => (d.ExpiryDate, d.Count)));
        }

        [Fact]
        public void AnUnderlyingWithoutOptions_GivesEmptyAnswers()
        {
            Assert.Empty(Of("IBM.N"));

            IOptionListResponse list = Snapshots.GetOptionList(new OptionListRequest { Symbol = "IBM.N", ExpiryEnd = DateTime.MaxValue });
            Assert.Equal((0, 0), (list.OptionList.Count, list.TotalRecords));
            Assert.Empty(Snapshots.GetOptionExpiryDates(new OptionExpiryDateRequest { Symbol = "IBM.N" }).Cast<IOptionExpiryDateItem>());
        }

        [Fact]
        public void OptionList_FilterRules_ExpiryBoundsIncluded_UnsetEndUnbounded_SkipThenTop_TotalCountsAll()
        {
            var options = Of("MSFT.O");
            var expiries = options.Select(Expiry).Distinct().OrderBy(d => d).ToList();

            Assert.Equal(options.Where(o => Expiry(o) >= expiries[1] && Expiry(o) <= expiries[2]).Select(o => o[1]),
                Symbols(new OptionListRequest { Symbol = "MSFT.O", ExpiryStart = expiries[1], ExpiryEnd = expiries[2] }));
            Assert.Equal(options.Where(o => Expiry(o) >= expiries[2]).Select(o => o[1]),
                Symbols(new OptionListRequest { Symbol = "MSFT.O", ExpiryStart = expiries[2] }));

            IOptionListResponse page = Snapshots.GetOptionList(new OptionListRequest { Symbol = "MSFT.O", ExpiryEnd = DateTime.MaxValue, Skip = 2, Top = 3 });
            Assert.Equal(options.Skip(2).Take(3).Select(o => o[1]), page.OptionList.Cast<IOptionItem>().Select(o => o.Symbol));
            Assert.Equal(options.Count, page.TotalRecords);
        }
    }
}
