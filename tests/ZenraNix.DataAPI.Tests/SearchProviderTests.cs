using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Stubs.Search;
using Xunit;

namespace ZenraNix.DataAPI.Tests
{
    /// <summary>
    /// Option lists and expiry dates through the search provider of the connected TimeSeriesDataManager, expected values computed from stubs/data/search/options.csv.
    /// </summary>
    [Collection("Desktop")]
    public class SearchProviderTests
    {
        private readonly DataManagerFixture _fixture;

        // options.csv columns: UnderlyingQuoteRIC, RIC, CommonName, ExpiryDate, StrikePrice, CallPutOption, PeriodicityCode
        private static readonly List<string[]> Options = File.ReadLines(Path.Combine(SearchStandIn.FindFolder(), "search", "options.csv"))
            .Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Skip(1).Select(l => l.Split(',')).ToList();
        private static readonly Dictionary<string, OptionPeriodicity> Periodicities = new Dictionary<string, OptionPeriodicity>
        {
            ["D"] = OptionPeriodicity.Daily, ["W"] = OptionPeriodicity.Weekly, ["M"] = OptionPeriodicity.Monthly, ["Q"] = OptionPeriodicity.Quarterly
        };

        public SearchProviderTests(DataManagerFixture fixture)
        {
            _fixture = fixture;
        }

        private ISnapshotService Snapshots { get { return _fixture.Snapshots; } }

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
