using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
using Service = ZenraNix.DataAPI.SubscriptionService.SubscriptionService;

namespace ZenraNix.DataAPI.Tests
{
    /// <summary>
    /// The seven kinds of the TSI6 provider, from the connected TimeSeriesDataManager, and the rules they rest on,
    /// with values computed from stubs/data/tsi.
    /// </summary>
    [Collection("Desktop")]
    public class TimeSeriesProviderTests
    {
        private readonly DataManagerFixture _fixture;

        public TimeSeriesProviderTests(DataManagerFixture fixture)
        {
            _fixture = fixture;
        }

        private ISnapshotService Snapshots { get { return _fixture.Snapshots; } }
        private Service Subscriptions { get { return _fixture.Subscriptions; } }

        internal sealed class Request : TimeSeriesRequest
        {
            public Request()
            {
                Feed = "IDN";
                Symbol = "MSFT.O";
                Interval = new Interval(IntervalType.Daily, 1);
                RequestRange = new RequestRange();
                View = "TRDPRC_1";
                TimeZone = new TimeZone();
                IsSnapshot = true;
                Facts = TimeSeriesFact.All;
            }
        }

        private static RequestTime Utc(DateTime value) { return new RequestTime { Value = value, IsDateValid = true, IsTimeValid = true, TimeZone = new TimeZone() }; }

        private static List<(DateTime Date, double Open, double High, double Low, double Close, double Volume)> Bars(ITimeSeriesChunk[] chunks)
        {
            return chunks.SelectMany(c => Enumerable.Range(0, c.Count).Select(i => (c.Date[i], c.Open[i], c.High[i], c.Low[i], c.Last[i], c.Volume[i]))).ToList();
        }

        #region The seven kinds

        [Fact]
        public void TimeSeries_MonthlyBarsAggregateTheDailyBarsOfEachMonth()
        {
            var bars = Bars(Snapshots.GetTimeSeries(new Request { Interval = new Interval(IntervalType.Monthly, 1) }));

            // bars/IDN/MSFT.O.csv: 21 daily bars in January, 10 in February (to the 14th)
            Assert.Equal(new[] { (new DateTime(2025, 1, 31), 418.50, 419.01, 401.79, 405.79, 433766106.0), (new DateTime(2025, 2, 14), 405.79, 406.59, 390.97, 397.58, 216746568.0) }, bars);
        }

        [Fact]
        public void Instrument_HasItsDetailsSessionsHolidaysAndViews()
        {
            IInstrument instrument = Snapshots.GetInstrument(new InstrumentRequest("MSFT.O") { Feed = "IDN" });

            Assert.Equal(("Microsoft Corp", "NSQ", "USD", "EST", InstrumentType.Cash, MarketSector.Equity), (instrument.Name, instrument.Exchange, instrument.Currency, instrument.TimeZone, instrument.InstrumentType, instrument.MarketSector));
            var segments = instrument.TradeSessionSegments.Cast<ITradeSessionSegment>().ToList();
            var weekly = segments.Single(s => !s.IsSpecialTrading).TradeSessions.Cast<ITradeSession>().ToList();
            Assert.Equal(15, weekly.Count);
            Assert.Contains(weekly, t => t.TradedDay == DayOfWeek.Monday && t.StartTime == new TimeSpan(9, 30, 0) && t.EndTime == new TimeSpan(16, 0, 0) && t.TradingPhase == "Normal");
            var special = segments.Single(s => s.IsSpecialTrading);
            Assert.Equal(new DateTime(2025, 11, 28), special.SpecialTradeDate);
            Assert.Equal(new TimeSpan(13, 0, 0), special.TradeSessions.Cast<ITradeSession>().Single().EndTime);
            var holidays = instrument.Holidays.Cast<IHoliday>().ToList();
            Assert.Equal(new[] { new DateTime(2025, 1, 1), new DateTime(2025, 1, 20), new DateTime(2025, 2, 17), new DateTime(2025, 11, 28, 13, 0, 0) }, holidays.Select(h => h.Start));
            Assert.Equal(new[] { true, true, true, false }, holidays.Select(h => h.IsFullDay));
            // views TRDPRC_1 and NDA_RAW: the provider leaves out views of raw data only
            IView view = instrument.Views.Cast<IView>().Single();
            Assert.Equal(("TRDPRC_1", true, 6, DisplayUnitType.Decimal, 2.0), (view.Name, view.IsDefault, view.Intervals.Count, view.DisplayUnit.Type, view.DisplayUnit.Value));
        }

        [Fact]
        public void Feeds_ArriveThroughAFeedSubscription()
        {
            var feeds = new BlockingCollection<IFeedDataLoadEventArgs>();
            IFeedSubscription subscription = Subscriptions.CreateFeedSubscription();
            subscription.DataLoaded += (sender, e) => feeds.Add(e);
            subscription.Subscribe();
            Assert.True(feeds.TryTake(out var loaded, 10000), "no feeds");
            subscription.Close();

            Assert.Equal(new[] { "IDN/True", "TSIH/True", "DLY/False" }, loaded.Data.Cast<IFeed>().Select(f => f.Name + "/" + f.IsAvailable));
        }

        [Fact]
        public void FeedSubscription_StateFollowsItsRequest()
        {
            uint connection;
            lock (TSI6Module.Sync)
            {
                connection = TSI6Module.Requests.Values.First(r => r.Kind == "connection").Id;
            }
            var feeds = new XenithServices.TSI6Provider.FeedSubscriptionTSI(new XenithServices.Common.ConnectionData(connection));
            var unknownConnection = new XenithServices.TSI6Provider.FeedSubscriptionTSI(new XenithServices.Common.ConnectionData(0u));
            feeds.Subscribe(null);
            SubscriptionState subscribed = feeds.State;
            feeds.Close();
            unknownConnection.Subscribe(null);

            Assert.NotEqual(SubscriptionState.Initial, subscribed);
            Assert.Equal((SubscriptionState.Closed, SubscriptionState.Error), (feeds.State, unknownConnection.State));
        }

        [Fact]
        public void Units_AreTheUnitList()
        {
            var units = Snapshots.GetUnits().Cast<IUnit>().ToList();

            Assert.Equal(8, units.Count);
            IUnit barrel = units.Single(u => u.Id == 2);
            Assert.Equal((UnitCategory.Volume, "Barrel", "bbl", 4, 158.987), (barrel.Category, barrel.LongName, barrel.ShortName, barrel.BaseId, barrel.BaseConversionFactor));
        }

        [Fact]
        public void Currencies_AreTheCurrencyList()
        {
            var currencies = Snapshots.GetCurrencies().Cast<ICurrency>().ToList();

            Assert.Equal(new[] { "USD", "EUR", "GBP", "GBp", "JPY" }, currencies.Select(c => c.ShortName));
            ICurrency penny = currencies[3];
            Assert.Equal(("British Penny", false, "GBP", CurrencyBaseRelationship.Fraction, 100), (penny.LongName, penny.IsPrimary, penny.BaseCurrency, penny.BaseRelationship, penny.BaseFactor));
            Assert.Equal(("EUR=", true), (currencies[1].Symbol, currencies[1].IsQuotedAgainstBase));
        }

        [Fact]
        public void TimeZones_AreTheTimeZoneList()
        {
            var zones = Snapshots.GetTimeZones().Cast<ITimeZoneInfo>().ToList();

            Assert.Equal(new[] { "GMT", "LON", "EST", "JST" }, zones.Select(z => z.ShortName));
            ITimeZoneInfo eastern = zones[2];
            Assert.Equal(("US Eastern", -300, true, 60, new DateTime(2025, 3, 9, 7, 0, 0), new DateTime(2025, 11, 2, 6, 0, 0)),
                (eastern.LongName, eastern.UtcOffset, eastern.HasDaylightSavingTime, eastern.DaylightSavingOffset, eastern.DaylightSavingStart, eastern.DaylightSavingEnd));
            Assert.Equal((540, false), (zones[3].UtcOffset, zones[3].HasDaylightSavingTime));
        }

        [Fact]
        public void Exchanges_AreTheExchangeList()
        {
            var exchanges = Snapshots.GetExchanges().Cast<IExchange>().ToList();

            Assert.Equal(new[] { "NSQ", "NYS", "LSE", "ICE", "TYO", "FX" }, exchanges.Select(x => x.ShortName));
            Assert.Equal(("London Stock Exchange", ".L"), (exchanges[2].LongName, exchanges[2].Suffix));
        }

        #endregion

        #region The rules

        [Fact]
        public void Range_StartAndEndBoundTheBars_AndMaxPointsKeepsTheNewest()
        {
            var range = new RequestRange { StartTime = Utc(new DateTime(2025, 1, 6)), EndTime = Utc(new DateTime(2025, 1, 10)) };
            var ranged = Bars(Snapshots.GetTimeSeries(new Request { RequestRange = range }));
            var newest = Bars(Snapshots.GetTimeSeries(new Request { RequestRange = new RequestRange { MaxPointsMode = MaxPointsType.User, MaxPoints = 3 } }));

            Assert.Equal(new[] { 6, 7, 8, 9, 10 }.Select(d => new DateTime(2025, 1, d)), ranged.Select(b => b.Date));
            Assert.Equal((416.74, 418.19, 410.73, 410.96, 14123978.0), (ranged[0].Open, ranged[0].High, ranged[0].Low, ranged[0].Close, ranged[0].Volume));
            Assert.Equal(new[] { (new DateTime(2025, 2, 12), 394.15), (new DateTime(2025, 2, 13), 398.87), (new DateTime(2025, 2, 14), 397.58) }, newest.Select(b => (b.Date, b.Close)));
        }

        [Fact]
        public void Intervals_ThirtyMinuteAndWeeklyBarsAggregateTheStoredBars()
        {
            var range = new RequestRange { StartTime = Utc(new DateTime(2025, 2, 13, 14, 0, 0)), EndTime = Utc(new DateTime(2025, 2, 13, 16, 0, 0)) };
            var halfHours = Bars(Snapshots.GetTimeSeries(new Request { Interval = new Interval(IntervalType.Minute, 30), RequestRange = range }));
            var weeks = Bars(Snapshots.GetTimeSeries(new Request { Interval = new Interval(IntervalType.Weekly, 1) }));

            // 30 minute bars each from 14:30 to 15:59 UTC on 13 February
            Assert.Equal(new[]
            {
                (new DateTime(2025, 2, 13, 14, 30, 0), 397.58, 397.70, 395.99, 396.11, 1284455.0),
                (new DateTime(2025, 2, 13, 15, 0, 0), 396.11, 396.27, 392.70, 392.85, 1175732.0),
                (new DateTime(2025, 2, 13, 15, 30, 0), 392.85, 392.85, 390.58, 391.01, 1210433.0)
            }, halfHours);
            // weeks Monday to Sunday, stamped with their last trading day
            Assert.Equal(7, weeks.Count);
            Assert.Equal((new DateTime(2025, 1, 10), 416.74, 418.19, 408.14, 413.02, 93514981.0), weeks[1]);
            Assert.Equal((new DateTime(2025, 2, 14), 394.47, 401.36, 390.97, 397.58, 106606006.0), weeks[6]);
        }

        [Fact]
        public void History_ComesInAscendingChunksOfTheConfiguredSize()
        {
            ITimeSeriesChunk[] chunks = Snapshots.GetTimeSeries(new Request { Interval = new Interval(IntervalType.Minute, 1) });
            var dates = Bars(chunks).Select(b => b.Date).ToList();

            // 188 minute bars, of which 02:00-02:02 UTC on 14 February (21:00 New York) lie outside the sessions
            Assert.Equal(185, dates.Count);
            Assert.Equal(Enumerable.Repeat(DataManagerFixture.ChunkSize, 18).Concat(new[] { 5 }), chunks.Select(c => c.Count));
            Assert.All(chunks, c => Assert.Equal(DataManagerFixture.ChunkSize, c.Capacity));
            Assert.Equal(dates.OrderBy(d => d), dates);
            Assert.Equal(dates.Count, dates.Distinct().Count());
            Assert.Equal((new DateTime(2025, 2, 13, 14, 30, 0), new DateTime(2025, 2, 14, 15, 59, 0)), (dates[0], dates[dates.Count - 1]));
        }

        [Fact]
        public void LiveSubscription_AppendedPointsArriveAsUpdatesAfterTheLoad()
        {
            var events = new BlockingCollection<object>();
            ITimeSeriesSubscription subscription = Subscriptions.CreateTimeSeriesSubscription();
            subscription.DataLoaded += (sender, e) => events.Add(e);
            subscription.StateChanged += (sender, e) => events.Add(e.State);
            subscription.Subscribe(new Request { Symbol = "VOD.L", Interval = new Interval(IntervalType.Minute, 1), IsSnapshot = false, RequestRange = new RequestRange { StartTime = Utc(new DateTime(2025, 2, 14, 8, 50, 0)) } });
            var loaded = new List<ITimeSeriesDataLoadEventArgs>();
            for (object e; events.TryTake(out e, 10000) && !Equals(e, SubscriptionState.Connected);)
                if (e is ITimeSeriesDataLoadEventArgs args) loaded.Add(args);

            // bars/IDN/VOD.L.csv: minute bars to 08:59 UTC; 09:00 is new, then updated
            Assert.Equal(Enumerable.Range(50, 10).Select(m => new DateTime(2025, 2, 14, 8, m, 0)), loaded.SelectMany(e => e.Data.Date.Take(e.Data.Count)));
            TSI6Module.AppendPoint("IDN", "VOD.L", new DateTime(2025, 2, 14, 9, 0, 0, DateTimeKind.Utc), 69.95, 70.10, 69.90, 70.05, 1000);
            ITimeSeriesUpdate appended = NextUpdate(events);
            TSI6Module.AppendPoint("IDN", "VOD.L", new DateTime(2025, 2, 14, 9, 0, 0, DateTimeKind.Utc), 70.05, 70.20, 70.00, 70.15, 500);
            ITimeSeriesUpdate updated = NextUpdate(events);
            subscription.Close();

            Assert.Equal((TimeSeriesUpdateType.Append, new DateTime(2025, 2, 14, 9, 0, 0), 69.95, 70.10, 69.90, 70.05, 1000.0),
                (appended.UpdateType, appended.Date, appended.Open, appended.High, appended.Low, appended.Last, appended.Volume));
            Assert.Equal((TimeSeriesUpdateType.Update, new DateTime(2025, 2, 14, 9, 0, 0), 69.95, 70.20, 69.90, 70.15, 1500.0),
                (updated.UpdateType, updated.Date, updated.Open, updated.High, updated.Low, updated.Last, updated.Volume));
        }

        private static ITimeSeriesUpdate NextUpdate(BlockingCollection<object> events)
        {
            for (object e; events.TryTake(out e, 10000);)
                if (e is ITimeSeriesDataLoadEventArgs args && args.EventType != TimeSeriesDataLoadEventType.DataLoad)
                    return args.Updates.Cast<ITimeSeriesUpdate>().Single();
            throw new TimeoutException("no update");
        }

        [Fact]
        public void UnknownSymbol_FailsWithInvalidSymbol()
        {
            var ex = Assert.ThrowsAny<Exception>(() => Snapshots.GetTimeSeries(new Request { Symbol = "NOPE.X" }));

            Assert.Equal(DataAccessErrorType.InvalidSymbol, Assert.IsAssignableFrom<IDataAccessException>(ex).ErrorType);
        }

        #endregion
    }
}
