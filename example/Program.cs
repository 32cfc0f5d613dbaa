// The README's example: a client program of the Data API. It does the desktop host's part first (it starts the stand-ins
// of the desktop's bus services and of its search web service; those of its native PIXL and TSI6 libraries are compiled
// into the library), on the data of stubs/data, then connects a TimeSeriesDataManager, prints each job's answer and closes.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Stubs.Desktop;
using Stubs.Search;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;

namespace ZenraNix.DataAPI.Example
{
    internal static class Program
    {
        private const int WaitMs = 10000;

        private static int Main()
        {
            var desktop = new DesktopStandIn();
            var search = new SearchStandIn();
            desktop.Start();
            search.Start();
            var manager = new TimeSeriesDataManager();
            try
            {
                var ready = new ManualResetEventSlim();
                manager.StateChanged += (sender, e) => { if (e.State == DataManagerState.Ready) ready.Set(); };
                manager.Connect(new DataAPIConfiguration
                {
                    ApplicationId = "ZenraNix.DataAPI.Example",
                    LegacyConfiguration = new LegacyConfiguration { Host = "localhost", Tcp = "tcp", Port = 0, PrivateKey = "key", Version = "1", TimeOut = 1000, NetworkConnectivityCheckInterval = 1000, SessionKeepAliveInterval = 1000 }
                });
                if (!ready.Wait(WaitMs))
                {
                    Console.WriteLine("Connect: " + manager.State + " " + manager.DataProviderException?.Message);
                    return 1;
                }
                Console.WriteLine("Connect: " + manager.State);
                ISnapshotService snapshots = manager.SnapshotService;
                ISubscriptionService subscriptions = manager.SubscriptionService;

                TimeSeries(subscriptions);
                IInstrument instrument = snapshots.GetInstrument(new InstrumentRequest("VOD.L") { Feed = "IDN" });
                Console.WriteLine("Instrument: VOD.L {0}, {1}, {2}, {3}", instrument.Name, instrument.Exchange, instrument.Currency, instrument.TimeZone);
                Feeds(subscriptions);
                Quote(subscriptions);
                Console.WriteLine("Chain: 0#TECH.O " + string.Join(" ", snapshots.GetChain(new ChainRequest { Symbol = "0#TECH.O" }).Cast<IChainItem>().Select(item => item.Symbol)));
                Console.WriteLine("Currencies: " + string.Join(" ", snapshots.GetCurrencies().Cast<ICurrency>().Select(currency => currency.ShortName)));
                Console.WriteLine("Units: " + string.Join(", ", snapshots.GetUnits().Cast<IUnit>().Select(unit => unit.LongName)));
                Console.WriteLine("Time zones: " + string.Join(" ", snapshots.GetTimeZones().Cast<ITimeZoneInfo>().Select(zone => zone.ShortName + "/" + zone.UtcOffset)));
                Console.WriteLine("Exchanges: " + string.Join(" ", snapshots.GetExchanges().Cast<IExchange>().Select(exchange => exchange.ShortName)));
                IOptionListResponse options = snapshots.GetOptionList(new OptionListRequest { Symbol = "MSFT.O", Top = 3 });
                Console.WriteLine("Option list: MSFT.O {0} of {1}: {2}", options.OptionList.Count, options.TotalRecords, string.Join(" ", options.OptionList.Cast<IOptionItem>().Select(option => option.Symbol)));
                Console.WriteLine("Option expiry dates: MSFT.O " + string.Join(" ", snapshots.GetOptionExpiryDates(new OptionExpiryDateRequest { Symbol = "MSFT.O" }).Cast<IOptionExpiryDateItem>().Select(date => date.ExpiryDate.ToString("yyyy-MM-dd") + "x" + date.Count)));
                Console.WriteLine("QoS: VOD.L delayed " + snapshots.GetQoS(new QoSRequest { Symbol = "VOD.L" }).IsDelayed + ", MSFT.O delayed " + snapshots.GetQoS(new QoSRequest { Symbol = "MSFT.O" }).IsDelayed);
                Console.WriteLine("COM.SnapshotService: MSFT.O BID " + new COM.SnapshotService().GetQuote(new QuoteRequest { Symbol = "MSFT.O" })["BID"].Value);
                return 0;
            }
            finally
            {
                manager.Close();
                Console.WriteLine("Close: " + manager.State);
                search.Stop();
                desktop.Stop();
            }
        }

        /// <summary>
        /// VOD.L's minute bars from 08:55 on 14 February 2025, then one live update (the host's new 09:00 point).
        /// </summary>
        private static void TimeSeries(ISubscriptionService subscriptions)
        {
            var events = new BlockingCollection<object>();
            ITimeSeriesSubscription subscription = subscriptions.CreateTimeSeriesSubscription();
            subscription.DataLoaded += (sender, e) => events.Add(e);
            subscription.StateChanged += (sender, e) => events.Add(e.State);
            subscription.Subscribe(new TimeSeriesRequest
            {
                Feed = "IDN",
                Symbol = "VOD.L",
                View = "TRDPRC_1",
                Interval = new Interval(IntervalType.Minute, 1),
                RequestRange = new RequestRange { StartTime = new RequestTime { Value = new DateTime(2025, 2, 14, 8, 55, 0), IsDateValid = true, IsTimeValid = true, TimeZone = new TimeZone() } },
                TimeZone = new TimeZone(),
                Facts = TimeSeriesFact.All
            });
            object e;
            // the history, until the subscription is connected to the live data
            while (events.TryTake(out e, WaitMs) && !Equals(e, SubscriptionState.Connected))
            {
                ITimeSeriesChunk chunk = e is ITimeSeriesDataLoadEventArgs loaded ? loaded.Data : null;
                for (int i = 0; chunk != null && i < chunk.Count; i++)
                {
                    Console.WriteLine("Time series: VOD.L {0:yyyy-MM-dd HH:mm} O {1} H {2} L {3} C {4} V {5}", chunk.Date[i], chunk.Open[i], chunk.High[i], chunk.Low[i], chunk.Last[i], chunk.Volume[i]);
                }
            }
            TSI6Module.AppendPoint("IDN", "VOD.L", new DateTime(2025, 2, 14, 9, 0, 0, DateTimeKind.Utc), 69.95, 70.10, 69.90, 70.05, 1000);
            while (events.TryTake(out e, WaitMs))
            {
                if (e is ITimeSeriesDataLoadEventArgs live && live.EventType != TimeSeriesDataLoadEventType.DataLoad)
                {
                    foreach (ITimeSeriesUpdate update in live.Updates)
                    {
                        Console.WriteLine("Time series update: VOD.L {0} {1:yyyy-MM-dd HH:mm} O {2} H {3} L {4} C {5} V {6}", update.UpdateType, update.Date, update.Open, update.High, update.Low, update.Last, update.Volume);
                    }
                    break;
                }
            }
            subscription.Close();
        }

        private static void Feeds(ISubscriptionService subscriptions)
        {
            var feeds = new BlockingCollection<IFeedCollection>();
            IFeedSubscription subscription = subscriptions.CreateFeedSubscription();
            subscription.DataLoaded += (sender, e) => feeds.Add(e.Data);
            subscription.Subscribe();
            IFeedCollection loaded;
            if (feeds.TryTake(out loaded, WaitMs))
            {
                Console.WriteLine("Feeds: " + string.Join(" ", loaded.Cast<IFeed>().Select(feed => feed.Name + (feed.IsAvailable ? "" : " (down)"))));
            }
            subscription.Close();
        }

        /// <summary>
        /// EUR='s image, then one update (the host's new bid).
        /// </summary>
        private static void Quote(ISubscriptionService subscriptions)
        {
            var quotes = new BlockingCollection<IQuoteResponse>();
            IQuoteSubscription subscription = subscriptions.CreateQuoteSubscription();
            subscription.DataLoaded += (sender, e) => quotes.Add(e.Data);
            subscription.Subscribe(new QuoteRequest { Symbol = "EUR=" });
            IQuoteResponse quote;
            if (quotes.TryTake(out quote, WaitMs))
            {
                Console.WriteLine("Quote: EUR= image " + string.Join(" ", quote.QuoteItems.Values.Select(item => item.Field + "=" + item.Value)));
            }
            PixlHost.SetField("EUR=", "BID", "1.0501");
            if (quotes.TryTake(out quote, WaitMs))
            {
                Console.WriteLine("Quote: EUR= update " + string.Join(" ", quote.QuoteItems.Values.Select(item => item.Field + "=" + item.Value)));
            }
            subscription.Close();
        }
    }
}
