// STAND-IN, not the real thing: the time-series interfaces of the interop facade of the desktop's
// native TSI6 library (TSI_ILITE: data, views, feeds; TSI_ITASFILTER). Answers are computed from
// the files in stubs/data/tsi/: bars aggregated to the requested interval, range, points and time zone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    internal sealed class TSI_ITASFILTER
    {
        private sealed class Filter
        {
            public bool OutOfSession = true;
        }

        public TSI_RESULT CreateFilter(out IntPtr filter)
        {
            filter = GCHandle.ToIntPtr(GCHandle.Alloc(new Filter()));
            return TSI_RESULT.OK;
        }

        /// <summary>Whether points outside the instrument's trading sessions are kept (non-zero) or dropped (0).</summary>
        public TSI_RESULT SetOutOfSession(IntPtr filter, int include)
        {
            var settings = TSIMarshal.PtrToStructure<Filter>(filter);
            if (settings == null)
            {
                return TSI_RESULT.ERR_INVALID_PARAM;
            }
            settings.OutOfSession = include != 0;
            return TSI_RESULT.OK;
        }

        public TSI_RESULT DeleteFilter(ref IntPtr filter)
        {
            if (filter == IntPtr.Zero)
            {
                return TSI_RESULT.ERR_INVALID_PARAM;
            }
            GCHandle.FromIntPtr(filter).Free();
            filter = IntPtr.Zero;
            return TSI_RESULT.OK;
        }

        internal static bool KeepsOutOfSession(IntPtr filter)
        {
            var settings = TSIMarshal.PtrToStructure<Filter>(filter);
            return settings == null || settings.OutOfSession;
        }
    }

    internal sealed class TSI_ILITE
    {
        private const int ChunkRows = 100;

        /// <summary>What a GetData request asks for; kept for the updates of a live request.</summary>
        private sealed class Series
        {
            public string Feed;
            public string Symbol;
            public Dictionary<string, string> Instrument;
            public TSI_INTERVAL Interval;
            public string[] Facts;
            public Func<DateTime, DateTime> ToOut;
            public bool OutOfSession;
            public DateTime? FromUtc;
            public DateTime? ToUtc;
            public DateTime? FromDate;
            public DateTime? ToDate;
            public TSIBar LastSent;
        }

        private static TSIData Data
        {
            get
            {
                return TSI6Module.Data;
            }
        }

        /// <summary>Requests a time series: GET_DATA (with ERR_NOSUCHFEED/RIC/VIEW/INTERVAL when it cannot be served), DATA_TSTYPE,
        /// DATA_LOAD_START, DATA_LOAD tables (newest first), DATA_LOAD_END; with UPDATES on a real-time feed, STATUS_CHANGE LIVE and the updates.
        /// On a feed that is down (state 0) the request waits for it: GET_DATA, and nothing more.</summary>
        public TSI_RESULT GetData(uint connectionId, TSI_CALLBACK callback, out uint requestId, ref TSI_REQINFO requestInfo, uint tag)
        {
            requestId = 0;
            if (!TSI6Module.IsConnection(connectionId))
            {
                return TSI_RESULT.ERR_INVALID_ID;
            }
            var request = TSI6Module.NewRequest(connectionId, callback, (IntPtr)tag, "data");
            requestId = request.Id;
            lock (TSI6Module.Sync)
            {
                Series series;
                Dictionary<string, string> feed = Data.Feed(requestInfo.RicFeed.Feed);
                if (feed != null && TSIData.Int(feed["state"]) == 0)
                {
                    request.Post(TSI_MSG.GET_DATA, TSI_RESULT.OK);
                    return TSI_RESULT.OK;
                }
                TSI_RESULT result = Resolve(requestInfo, out series, out feed);
                request.Post(TSI_MSG.GET_DATA, result);
                if (result != TSI_RESULT.OK)
                {
                    return TSI_RESULT.OK;
                }
                bool live = (requestInfo.Flags & TSI_REQFLAGS.UPDATES) != 0 && TSIData.Enum<TSI_FEEDFLAGS>(feed["flags"]).HasFlag(TSI_FEEDFLAGS.REALTIME);
                List<TSIBar> bars = Compute(series);
                series.LastSent = bars.LastOrDefault();
                if ((requestInfo.Flags & TSI_REQFLAGS.USE_POINTS) != 0)
                {
                    bars = bars.Skip(Math.Max(0, bars.Count - (int)requestInfo.Points)).ToList();
                }
                bars.Reverse();
                request.Post(TSI_MSG.DATA_TSTYPE, TSI_RESULT.OK, live ? (int)TSI_TSTYPE_DATA.HASUPDATES : 0);
                request.Post(TSI_MSG.DATA_LOAD_START, TSI_RESULT.OK);
                for (int i = 0; i < bars.Count; i += ChunkRows)
                {
                    request.Post(TSI_MSG.DATA_LOAD, TSI_RESULT.OK, new TSITableData { Facts = series.Facts, Rows = bars.Skip(i).Take(ChunkRows).ToArray() });
                }
                request.Post(TSI_MSG.DATA_LOAD_END, TSI_RESULT.OK);
                if (live)
                {
                    request.Live = series;
                    request.Post(TSI_MSG.STATUS_CHANGE, TSI_RESULT.OK, (int)TSI_REQUEST_STATUS.LIVE);
                }
            }
            return TSI_RESULT.OK;
        }

        private static TSI_RESULT Resolve(TSI_REQINFO requestInfo, out Series series, out Dictionary<string, string> feed)
        {
            series = null;
            feed = Data.Feed(requestInfo.RicFeed.Feed);
            if (feed == null)
            {
                return TSI_RESULT.ERR_NOSUCHFEED;
            }
            var instrument = Data.Instrument(requestInfo.RicFeed.Name);
            if (instrument == null || Data.Bars(feed["feed"], instrument["symbol"]) == null)
            {
                return TSI_RESULT.ERR_NOSUCHRIC;
            }
            var view = View(instrument, requestInfo.View);
            if (view == null)
            {
                return TSI_RESULT.ERR_NOSUCHVIEW;
            }
            TSI_INTERVAL interval = requestInfo.Interval;
            interval.Length = Math.Max((ushort)1, interval.Length);
            bool served = Intervals(view).Any(info => info.Interval.Type == interval.Type
                && (info.Interval.Length == interval.Length || (info.AllMultiples && interval.Length % info.Interval.Length == 0)));
            if (!served)
            {
                return TSI_RESULT.ERR_NOSUCHINTERVAL;
            }
            series = new Series
            {
                Feed = feed["feed"],
                Symbol = instrument["symbol"],
                Instrument = instrument,
                Interval = interval,
                OutOfSession = TSI_ITASFILTER.KeepsOutOfSession(requestInfo.Filter)
            };
            series.Facts = new[] { TSI_FACT.TIMESTAMP }.Concat(TSIData.Words(view["facts"])).ToArray();
            Func<DateTime, DateTime> toUtc;
            if (!Zone(requestInfo.Timezone, out series.ToOut, out toUtc))
            {
                return TSI_RESULT.ERR_INVALID_PARAM;
            }
            if ((requestInfo.Flags & TSI_REQFLAGS.USE_START) != 0 && !Bound(requestInfo.Start, instrument, false, out series.FromUtc, out series.FromDate))
            {
                return TSI_RESULT.ERR_INVALID_PARAM;
            }
            if ((requestInfo.Flags & TSI_REQFLAGS.USE_END) != 0 && !Bound(requestInfo.End, instrument, true, out series.ToUtc, out series.ToDate))
            {
                return TSI_RESULT.ERR_INVALID_PARAM;
            }
            return TSI_RESULT.OK;
        }

        /// <summary>The instrument's view of that name; an empty name is its view flagged DEFAULT (else its first).</summary>
        private static Dictionary<string, string> View(Dictionary<string, string> instrument, string name)
        {
            var views = TSIData.Words(instrument["views"]).Select(viewName => TSIData.Find(Data.Views, "view", viewName)).Where(view => view != null).ToList();
            return string.IsNullOrEmpty(name)
                ? views.FirstOrDefault(view => TSIData.Enum<TSI_VIEWFLAGS>(view["flags"]).HasFlag(TSI_VIEWFLAGS.DEFAULT)) ?? views.FirstOrDefault()
                : views.FirstOrDefault(view => string.Equals(view["view"], name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The intervals column of a view: "Minute/1* Daily/1 ..." (type/length, "*" = all multiples).</summary>
        private static IEnumerable<TSI_INTERVALINFO> Intervals(Dictionary<string, string> view)
        {
            return TSIData.Words(view["intervals"]).Select(word => new TSI_INTERVALINFO
            {
                Interval = new TSI_INTERVAL
                {
                    Type = TSIData.Enum<TSI_INTERVAL_TYPE>(word.Split('/')[0]),
                    Length = (ushort)TSIData.Int(word.Split('/')[1].TrimEnd('*'))
                },
                AllMultiples = word.EndsWith("*")
            });
        }

        /// <summary>GMT, the machine's local time, or a time zone (or an exchange's time zone) of the time-zone data.</summary>
        private static bool Zone(TSI_TIMEZONE timeZone, out Func<DateTime, DateTime> toLocal, out Func<DateTime, DateTime> toUtc)
        {
            toLocal = toUtc = time => time;
            if (timeZone.Flag == TSI_TIMEZONE_FLAG.TZLOCAL)
            {
                toLocal = time => System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(time, DateTimeKind.Utc), System.TimeZoneInfo.Local);
                toUtc = time => System.TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(time, DateTimeKind.Unspecified), System.TimeZoneInfo.Local);
            }
            else if (timeZone.Flag == TSI_TIMEZONE_FLAG.TZUSER)
            {
                var exchange = TSIData.Find(Data.Exchanges, "code", timeZone.TimeZone ?? "");
                TSIZone zone = Data.Zone(timeZone.TimeZone) ?? Data.Zone(exchange == null ? null : exchange["timezone"]);
                if (zone == null)
                {
                    return false;
                }
                toLocal = zone.ToLocal;
                toUtc = zone.ToUtc;
            }
            return true;
        }

        /// <summary>A start or end time: TMTODAY takes today's date, TMOPEN the day's first session open (start) or last session close (end).</summary>
        private static bool Bound(TSI_REQTIME time, Dictionary<string, string> instrument, bool end, out DateTime? utc, out DateTime? date)
        {
            utc = date = null;
            Func<DateTime, DateTime> toLocal;
            Func<DateTime, DateTime> toUtc;
            if (!Zone(time.Timezone, out toLocal, out toUtc))
            {
                return false;
            }
            DateTime local = time.DateTime;
            if ((time.Flags & TSI_REQTIME_FLAG.TMTODAY) != 0)
            {
                local = toLocal(DateTime.UtcNow).Date + local.TimeOfDay;
            }
            date = local.Date;
            utc = toUtc(local);
            if ((time.Flags & TSI_REQTIME_FLAG.TMOPEN) != 0)
            {
                TSIZone zone = Data.Zone(instrument["timezone"]) ?? new TSIZone();
                var times = TSIData.Sessions(instrument)
                    .Where(set => set.Mask == 0)
                    .SelectMany(set => set.Sessions)
                    .Where(session => (int)session.EndDay == (int)local.DayOfWeek)
                    .Select(session => end
                        ? local.Date + session.EndTime
                        : local.Date.AddDays(-(((int)session.EndDay - (int)session.StartDay + 7) % 7)) + session.StartTime)
                    .ToList();
                utc = zone.ToUtc(times.Count == 0 ? local.Date.AddDays(end ? 1 : 0) : end ? times.Max() : times.Min());
            }
            return true;
        }

        /// <summary>The stored bars of the request's range and session filter, aggregated to its interval (minute bars from the minute data,
        /// the others from the daily data); minute buckets are stamped with their start in the request's time zone, the others with their last day.</summary>
        private static List<TSIBar> Compute(Series series)
        {
            bool minute = series.Interval.Type == TSI_INTERVAL_TYPE.Minute;
            var sets = TSIData.Sessions(series.Instrument);
            TSIZone zone = Data.Zone(series.Instrument["timezone"]) ?? new TSIZone();
            int length = series.Interval.Length;
            int index = 0;
            var result = new List<TSIBar>();
            long lastBucket = long.MinValue;
            foreach (TSIBar bar in Data.Bars(series.Feed, series.Symbol)[minute ? 0 : 1])
            {
                bool skipped = minute
                    ? bar.Time < series.FromUtc || bar.Time > series.ToUtc || (!series.OutOfSession && sets.Length > 0 && !TSIData.InSession(sets, zone.ToLocal(bar.Time)))
                    : bar.Time < series.FromDate || bar.Time > series.ToDate;
                if (skipped)
                {
                    continue;
                }
                DateTime stamp = minute ? series.ToOut(bar.Time) : bar.Time;
                long bucket;
                switch (series.Interval.Type)
                {
                    case TSI_INTERVAL_TYPE.Minute:
                        bucket = stamp.Ticks / (TimeSpan.TicksPerMinute * length);
                        stamp = new DateTime(bucket * TimeSpan.TicksPerMinute * length);
                        break;
                    case TSI_INTERVAL_TYPE.Daily:
                        bucket = index / length;
                        break;
                    case TSI_INTERVAL_TYPE.Weekly:
                        bucket = (stamp - DateTime.MinValue).Days / 7 / length;
                        break;
                    case TSI_INTERVAL_TYPE.Monthly:
                        bucket = (stamp.Year * 12 + stamp.Month - 1) / length;
                        break;
                    case TSI_INTERVAL_TYPE.Quarterly:
                        bucket = (stamp.Year * 4 + (stamp.Month - 1) / 3) / length;
                        break;
                    default:
                        bucket = stamp.Year / length;
                        break;
                }
                index++;
                if (bucket != lastBucket)
                {
                    result.Add(bar.Clone());
                    lastBucket = bucket;
                }
                else
                {
                    result[result.Count - 1].Merge(bar);
                }
                result[result.Count - 1].Time = stamp;
            }
            return result;
        }

        /// <summary>Appends a point to the stored data and pushes the changed last bar of each live request on that symbol.</summary>
        internal static void Append(string feed, string symbol, TSIBar point)
        {
            lock (TSI6Module.Sync)
            {
                if (Data == null)
                {
                    throw new InvalidOperationException("The TSI6 library is not loaded");
                }
                var feedRow = Data.Feed(feed);
                var instrument = Data.Instrument(symbol);
                var stored = feedRow == null || instrument == null ? null : Data.Bars(feedRow["feed"], instrument["symbol"]);
                if (stored == null)
                {
                    throw new ArgumentException("No stored data for " + feed + "/" + symbol);
                }
                DateTime day = (Data.Zone(instrument["timezone"]) ?? new TSIZone()).ToLocal(point.Time).Date;
                foreach (var list in stored)
                {
                    DateTime time = list == stored[0] ? point.Time : day;
                    int index = list.FindIndex(bar => bar.Time >= time);
                    if (index >= 0 && list[index].Time == time)
                    {
                        list[index].Merge(point);
                    }
                    else
                    {
                        list.Insert(index < 0 ? list.Count : index, new TSIBar
                        {
                            Time = time,
                            Open = point.Open,
                            High = point.High,
                            Low = point.Low,
                            Close = point.Close,
                            Volume = point.Volume
                        });
                    }
                }
                foreach (var request in TSI6Module.Requests.Values.Where(request => request.Live is Series))
                {
                    var series = (Series)request.Live;
                    if (!string.Equals(series.Feed, feedRow["feed"], StringComparison.OrdinalIgnoreCase) || series.Symbol != instrument["symbol"])
                    {
                        continue;
                    }
                    TSIBar last = Compute(series).LastOrDefault();
                    if (last == null || last.Same(series.LastSent) || (series.LastSent != null && last.Time < series.LastSent.Time))
                    {
                        continue;
                    }
                    TSI_MSG message = series.LastSent != null && last.Time == series.LastSent.Time ? TSI_MSG.DATA_UPDATE_LAST : TSI_MSG.DATA_NEW_POINT;
                    request.Post(message, TSI_RESULT.OK, new TSITableData { Facts = series.Facts, Rows = new[] { last } });
                    series.LastSent = last;
                }
            }
        }

        /// <summary>The views of a symbol with their intervals and facts (data ranges from the stored data): GET_VIEWLIST.</summary>
        public TSI_RESULT GetViewList(uint connectionId, TSI_CALLBACK callback, out uint requestId, ref TSI_RICFEED ricFeed, uint tag)
        {
            requestId = 0;
            if (!TSI6Module.IsConnection(connectionId))
            {
                return TSI_RESULT.ERR_INVALID_ID;
            }
            var request = TSI6Module.NewRequest(connectionId, callback, (IntPtr)tag, "views");
            requestId = request.Id;
            lock (TSI6Module.Sync)
            {
                var feed = Data.Feed(ricFeed.Feed);
                var instrument = Data.Instrument(ricFeed.Name);
                var bars = feed == null || instrument == null ? null : Data.Bars(feed["feed"], instrument["symbol"]);
                if (bars == null)
                {
                    request.Post(TSI_MSG.GET_VIEWLIST, feed == null ? TSI_RESULT.ERR_NOSUCHFEED : TSI_RESULT.ERR_NOSUCHRIC);
                    return TSI_RESULT.OK;
                }
                var pins = new TSIPins();
                var views = TSIData.Words(instrument["views"]).Select(viewName => TSIData.Find(Data.Views, "view", viewName)).Where(view => view != null).Select(view =>
                {
                    var intervals = Intervals(view).Select(intervalInfo =>
                    {
                        var range = bars[intervalInfo.Interval.Type == TSI_INTERVAL_TYPE.Minute ? 0 : 1];
                        var facts = TSIData.Words(view["facts"]).Select(name => TSIData.Find(Data.Facts, "fact", name)).Where(fact => fact != null).Select(fact =>
                        {
                            var units = new TSI_DISPLAYUNITS
                            {
                                Format = TSI_DISPLAYUNIT_FORMAT.DECIMAL,
                                Value = fact["valuetype"] == "PRICE" ? TSIData.Int(instrument["decimals"]) : 0
                            };
                            return new TSI_FACTINFO
                            {
                                Name = fact["fact"],
                                Description = fact["description"],
                                ScalingFactor = TSIData.Real(fact["scale"]),
                                Type = TSIData.Enum<TSI_TYPE>(fact["type"]),
                                ValueType = TSIData.Enum<TSI_VALUETYPE>(fact["valuetype"]),
                                DataRange = new TSI_DATERANGE
                                {
                                    StartTime = new TSI_DATETIME { DateTime = range.Count > 0 ? range[0].Time : NAValues.Instance.DateTime },
                                    EndTime = new TSI_DATETIME { DateTime = range.Count > 0 ? range[range.Count - 1].Time : NAValues.Instance.DateTime }
                                },
                                ExtendedInfo = pins.Pin(new TSI_FACTINFO_EX { ScaledDisplayUnits = units, UnscaledDisplayUnits = units })
                            };
                        }).ToArray();
                        intervalInfo.FactList = pins.Pin(facts);
                        intervalInfo.FactCount = (uint)facts.Length;
                        return intervalInfo;
                    }).ToArray();
                    return new TSI_VIEWINFO
                    {
                        Name = view["view"],
                        LongDesc = view["longdesc"],
                        ShortDesc = view["shortdesc"],
                        Flags = TSIData.Enum<TSI_VIEWFLAGS>(view["flags"]),
                        IntervalList = pins.Pin(intervals),
                        IntervalCount = (uint)intervals.Length
                    };
                }).ToArray();
                request.Post(TSI_MSG.GET_VIEWLIST, TSI_RESULT.OK, views, pins);
            }
            return TSI_RESULT.OK;
        }

        /// <summary>The feeds: GET_FEEDS.</summary>
        public TSI_RESULT GetFeeds(uint connectionId, TSI_CALLBACK callback, out uint requestId, uint tag)
        {
            requestId = 0;
            if (!TSI6Module.IsConnection(connectionId))
            {
                return TSI_RESULT.ERR_INVALID_ID;
            }
            var request = TSI6Module.NewRequest(connectionId, callback, (IntPtr)tag, "feeds");
            requestId = request.Id;
            lock (TSI6Module.Sync)
            {
                request.Post(TSI_MSG.GET_FEEDS, TSI_RESULT.OK, Data.Feeds.Select(feed => new TSI_FEEDITEM { Name = feed["feed"], State = (uint)TSIData.Int(feed["state"]) }).ToArray());
            }
            return TSI_RESULT.OK;
        }

        public TSI_RESULT Close(uint requestId)
        {
            return TSI6Module.Close(requestId);
        }
    }
}
