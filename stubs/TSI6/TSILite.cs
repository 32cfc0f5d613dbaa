// STAND-IN, not the real thing: the time-series interfaces of the interop facade of the desktop's
// native TSI6 library (TSI_ILITE: data, views, feeds; TSI_ITASFILTER). Answers are computed from
// the files in stubs/data/tsi/: bars aggregated to the requested interval, range, points and time zone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    sealed class TSI_ITASFILTER
    {
        sealed class Filter { public bool OutOfSession = true; }

        public TSI_RESULT CreateFilter(out IntPtr filter) { filter = GCHandle.ToIntPtr(GCHandle.Alloc(new Filter())); return TSI_RESULT.OK; }

        /// <summary>Whether points outside the instrument's trading sessions are kept (non-zero) or dropped (0).</summary>
        public TSI_RESULT SetOutOfSession(IntPtr filter, int include)
        {
            var f = TSIMarshal.PtrToStructure<Filter>(filter);
            if (f == null) return TSI_RESULT.ERR_INVALID_PARAM;
            f.OutOfSession = include != 0;
            return TSI_RESULT.OK;
        }

        public TSI_RESULT DeleteFilter(ref IntPtr filter)
        {
            if (filter == IntPtr.Zero) return TSI_RESULT.ERR_INVALID_PARAM;
            GCHandle.FromIntPtr(filter).Free();
            filter = IntPtr.Zero;
            return TSI_RESULT.OK;
        }

        internal static bool KeepsOutOfSession(IntPtr filter) { var f = TSIMarshal.PtrToStructure<Filter>(filter); return f == null || f.OutOfSession; }
    }

    sealed class TSI_ILITE
    {
        const int ChunkRows = 100;

        /// <summary>What a GetData request asks for; kept for the updates of a live request.</summary>
        sealed class Series
        {
            public string Feed, Symbol; public Dictionary<string, string> Inst; public TSI_INTERVAL Interval; public string[] Facts;
            public Func<DateTime, DateTime> ToOut; public bool OutOfSession; public DateTime? FromUtc, ToUtc, FromDate, ToDate; public TSIBar LastSent;
        }

        static TSIData Data { get { return TSI6Module.Data; } }

        /// <summary>Requests a time series: GET_DATA (with ERR_NOSUCHFEED/RIC/VIEW/INTERVAL when it cannot be served), DATA_TSTYPE,
        /// DATA_LOAD_START, DATA_LOAD tables (newest first), DATA_LOAD_END; with UPDATES on a real-time feed, STATUS_CHANGE LIVE and the updates.</summary>
        public TSI_RESULT GetData(uint connectionId, TSI_CALLBACK callback, out uint requestId, ref TSI_REQINFO ri, uint tag)
        {
            requestId = 0;
            if (!TSI6Module.IsConnection(connectionId)) return TSI_RESULT.ERR_INVALID_ID;
            var r = TSI6Module.NewRequest(connectionId, callback, (IntPtr)tag, "data");
            requestId = r.Id;
            lock (TSI6Module.Sync)
            {
                Series s;
                Dictionary<string, string> feed;
                TSI_RESULT result = Resolve(ri, out s, out feed);
                r.Post(TSI_MSG.GET_DATA, result);
                if (result != TSI_RESULT.OK) return TSI_RESULT.OK;
                bool live = (ri.Flags & TSI_REQFLAGS.UPDATES) != 0 && TSIData.Enum<TSI_FEEDFLAGS>(feed["flags"]).HasFlag(TSI_FEEDFLAGS.REALTIME);
                List<TSIBar> bars = Compute(s);
                s.LastSent = bars.LastOrDefault();
                if ((ri.Flags & TSI_REQFLAGS.USE_POINTS) != 0) bars = bars.Skip(Math.Max(0, bars.Count - (int)ri.Points)).ToList();
                bars.Reverse();
                r.Post(TSI_MSG.DATA_TSTYPE, TSI_RESULT.OK, live ? (int)TSI_TSTYPE_DATA.HASUPDATES : 0);
                r.Post(TSI_MSG.DATA_LOAD_START, TSI_RESULT.OK);
                for (int i = 0; i < bars.Count; i += ChunkRows)
                    r.Post(TSI_MSG.DATA_LOAD, TSI_RESULT.OK, new TSITableData { Facts = s.Facts, Rows = bars.Skip(i).Take(ChunkRows).ToArray() });
                r.Post(TSI_MSG.DATA_LOAD_END, TSI_RESULT.OK);
                if (live)
                {
                    r.Live = s;
                    r.Post(TSI_MSG.STATUS_CHANGE, TSI_RESULT.OK, (int)TSI_REQUEST_STATUS.LIVE);
                }
            }
            return TSI_RESULT.OK;
        }

        static TSI_RESULT Resolve(TSI_REQINFO ri, out Series s, out Dictionary<string, string> feed)
        {
            s = null;
            feed = Data.Feed(ri.RicFeed.Feed);
            if (feed == null) return TSI_RESULT.ERR_NOSUCHFEED;
            var inst = Data.Instrument(ri.RicFeed.Name);
            if (inst == null || Data.Bars(feed["feed"], inst["symbol"]) == null) return TSI_RESULT.ERR_NOSUCHRIC;
            var view = View(inst, ri.View);
            if (view == null) return TSI_RESULT.ERR_NOSUCHVIEW;
            TSI_INTERVAL iv = ri.Interval;
            iv.Length = Math.Max((ushort)1, iv.Length);
            if (!Intervals(view).Any(i => i.Interval.Type == iv.Type && (i.Interval.Length == iv.Length || (i.AllMultiples && iv.Length % i.Interval.Length == 0))))
                return TSI_RESULT.ERR_NOSUCHINTERVAL;
            s = new Series { Feed = feed["feed"], Symbol = inst["symbol"], Inst = inst, Interval = iv, OutOfSession = TSI_ITASFILTER.KeepsOutOfSession(ri.Filter) };
            s.Facts = new[] { TSI_FACT.TIMESTAMP }.Concat(TSIData.Words(view["facts"])).ToArray();
            Func<DateTime, DateTime> toUtc;
            if (!Zone(ri.Timezone, out s.ToOut, out toUtc)) return TSI_RESULT.ERR_INVALID_PARAM;
            if ((ri.Flags & TSI_REQFLAGS.USE_START) != 0 && !Bound(ri.Start, inst, false, out s.FromUtc, out s.FromDate)) return TSI_RESULT.ERR_INVALID_PARAM;
            if ((ri.Flags & TSI_REQFLAGS.USE_END) != 0 && !Bound(ri.End, inst, true, out s.ToUtc, out s.ToDate)) return TSI_RESULT.ERR_INVALID_PARAM;
            return TSI_RESULT.OK;
        }

        /// <summary>The instrument's view of that name; an empty name is its view flagged DEFAULT (else its first).</summary>
        static Dictionary<string, string> View(Dictionary<string, string> inst, string name)
        {
            var views = TSIData.Words(inst["views"]).Select(v => TSIData.Find(Data.Views, "view", v)).Where(v => v != null).ToList();
            return string.IsNullOrEmpty(name)
                ? views.FirstOrDefault(v => TSIData.Enum<TSI_VIEWFLAGS>(v["flags"]).HasFlag(TSI_VIEWFLAGS.DEFAULT)) ?? views.FirstOrDefault()
                : views.FirstOrDefault(v => string.Equals(v["view"], name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The intervals column of a view: "Minute/1* Daily/1 ..." (type/length, "*" = all multiples).</summary>
        static IEnumerable<TSI_INTERVALINFO> Intervals(Dictionary<string, string> view)
        {
            return TSIData.Words(view["intervals"]).Select(w => new TSI_INTERVALINFO
            {
                Interval = new TSI_INTERVAL { Type = TSIData.Enum<TSI_INTERVAL_TYPE>(w.Split('/')[0]), Length = (ushort)TSIData.Int(w.Split('/')[1].TrimEnd('*')) },
                AllMultiples = w.EndsWith("*")
            });
        }

        /// <summary>GMT, the machine's local time, or a time zone (or an exchange's time zone) of the time-zone data.</summary>
        static bool Zone(TSI_TIMEZONE tz, out Func<DateTime, DateTime> toLocal, out Func<DateTime, DateTime> toUtc)
        {
            toLocal = toUtc = t => t;
            if (tz.Flag == TSI_TIMEZONE_FLAG.TZLOCAL)
            {
                toLocal = t => System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(t, DateTimeKind.Utc), System.TimeZoneInfo.Local);
                toUtc = t => System.TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(t, DateTimeKind.Unspecified), System.TimeZoneInfo.Local);
            }
            else if (tz.Flag == TSI_TIMEZONE_FLAG.TZUSER)
            {
                var exchange = TSIData.Find(Data.Exchanges, "code", tz.TimeZone ?? "");
                TSIZone z = Data.Zone(tz.TimeZone) ?? Data.Zone(exchange == null ? null : exchange["timezone"]);
                if (z == null) return false;
                toLocal = z.ToLocal; toUtc = z.ToUtc;
            }
            return true;
        }

        /// <summary>A start or end time: TMTODAY takes today's date, TMOPEN the day's first session open (start) or last session close (end).</summary>
        static bool Bound(TSI_REQTIME t, Dictionary<string, string> inst, bool end, out DateTime? utc, out DateTime? date)
        {
            utc = date = null;
            Func<DateTime, DateTime> toLocal, toUtc;
            if (!Zone(t.Timezone, out toLocal, out toUtc)) return false;
            DateTime local = t.DateTime;
            if ((t.Flags & TSI_REQTIME_FLAG.TMTODAY) != 0) local = toLocal(DateTime.UtcNow).Date + local.TimeOfDay;
            date = local.Date;
            utc = toUtc(local);
            if ((t.Flags & TSI_REQTIME_FLAG.TMOPEN) != 0)
            {
                TSIZone z = Data.Zone(inst["timezone"]) ?? new TSIZone();
                var times = TSIData.Sessions(inst).Where(x => x.Mask == 0).SelectMany(x => x.Sessions).Where(x => (int)x.EndDay == (int)local.DayOfWeek)
                    .Select(x => end ? local.Date + x.EndTime : local.Date.AddDays(-(((int)x.EndDay - (int)x.StartDay + 7) % 7)) + x.StartTime).ToList();
                utc = z.ToUtc(times.Count == 0 ? local.Date.AddDays(end ? 1 : 0) : end ? times.Max() : times.Min());
            }
            return true;
        }

        /// <summary>The stored bars of the request's range and session filter, aggregated to its interval (minute bars from the minute data,
        /// the others from the daily data); minute buckets are stamped with their start in the request's time zone, the others with their last day.</summary>
        static List<TSIBar> Compute(Series s)
        {
            bool minute = s.Interval.Type == TSI_INTERVAL_TYPE.Minute;
            var sets = TSIData.Sessions(s.Inst);
            TSIZone zone = Data.Zone(s.Inst["timezone"]) ?? new TSIZone();
            int n = s.Interval.Length, i = 0;
            var result = new List<TSIBar>();
            long key = long.MinValue;
            foreach (TSIBar b in Data.Bars(s.Feed, s.Symbol)[minute ? 0 : 1])
            {
                if (minute ? (b.T < s.FromUtc || b.T > s.ToUtc || (!s.OutOfSession && sets.Length > 0 && !TSIData.InSession(sets, zone.ToLocal(b.T))))
                           : (b.T < s.FromDate || b.T > s.ToDate))
                    continue;
                DateTime stamp = minute ? s.ToOut(b.T) : b.T;
                long k;
                switch (s.Interval.Type)
                {
                    case TSI_INTERVAL_TYPE.Minute: k = stamp.Ticks / (TimeSpan.TicksPerMinute * n); stamp = new DateTime(k * TimeSpan.TicksPerMinute * n); break;
                    case TSI_INTERVAL_TYPE.Daily: k = i / n; break;
                    case TSI_INTERVAL_TYPE.Weekly: k = (stamp - DateTime.MinValue).Days / 7 / n; break;
                    case TSI_INTERVAL_TYPE.Monthly: k = (stamp.Year * 12 + stamp.Month - 1) / n; break;
                    case TSI_INTERVAL_TYPE.Quarterly: k = (stamp.Year * 4 + (stamp.Month - 1) / 3) / n; break;
                    default: k = stamp.Year / n; break;
                }
                i++;
                if (k != key) { result.Add(b.Clone()); key = k; }
                else result[result.Count - 1].Merge(b);
                result[result.Count - 1].T = stamp;
            }
            return result;
        }

        /// <summary>Appends a point to the stored data and pushes the changed last bar of each live request on that symbol.</summary>
        internal static void Append(string feed, string symbol, TSIBar point)
        {
            lock (TSI6Module.Sync)
            {
                if (Data == null) throw new InvalidOperationException("The TSI6 library is not loaded");
                var f = Data.Feed(feed);
                var inst = Data.Instrument(symbol);
                var series = f == null || inst == null ? null : Data.Bars(f["feed"], inst["symbol"]);
                if (series == null) throw new ArgumentException("No stored data for " + feed + "/" + symbol);
                DateTime day = (Data.Zone(inst["timezone"]) ?? new TSIZone()).ToLocal(point.T).Date;
                foreach (var list in series)
                {
                    DateTime t = list == series[0] ? point.T : day;
                    int at = list.FindIndex(b => b.T >= t);
                    if (at >= 0 && list[at].T == t) list[at].Merge(point);
                    else list.Insert(at < 0 ? list.Count : at, new TSIBar { T = t, O = point.O, H = point.H, L = point.L, C = point.C, V = point.V });
                }
                foreach (var r in TSI6Module.Requests.Values.Where(r => r.Live is Series))
                {
                    var s = (Series)r.Live;
                    if (!string.Equals(s.Feed, f["feed"], StringComparison.OrdinalIgnoreCase) || s.Symbol != inst["symbol"]) continue;
                    TSIBar last = Compute(s).LastOrDefault();
                    if (last == null || last.Same(s.LastSent) || (s.LastSent != null && last.T < s.LastSent.T)) continue;
                    r.Post(s.LastSent != null && last.T == s.LastSent.T ? TSI_MSG.DATA_UPDATE_LAST : TSI_MSG.DATA_NEW_POINT, TSI_RESULT.OK,
                        new TSITableData { Facts = s.Facts, Rows = new[] { last } });
                    s.LastSent = last;
                }
            }
        }

        /// <summary>The views of a symbol with their intervals and facts (data ranges from the stored data): GET_VIEWLIST.</summary>
        public TSI_RESULT GetViewList(uint connectionId, TSI_CALLBACK callback, out uint requestId, ref TSI_RICFEED ricFeed, uint tag)
        {
            requestId = 0;
            if (!TSI6Module.IsConnection(connectionId)) return TSI_RESULT.ERR_INVALID_ID;
            var r = TSI6Module.NewRequest(connectionId, callback, (IntPtr)tag, "views");
            requestId = r.Id;
            lock (TSI6Module.Sync)
            {
                var feed = Data.Feed(ricFeed.Feed);
                var inst = Data.Instrument(ricFeed.Name);
                var bars = feed == null || inst == null ? null : Data.Bars(feed["feed"], inst["symbol"]);
                if (bars == null) { r.Post(TSI_MSG.GET_VIEWLIST, feed == null ? TSI_RESULT.ERR_NOSUCHFEED : TSI_RESULT.ERR_NOSUCHRIC); return TSI_RESULT.OK; }
                var pins = new TSIPins();
                var views = TSIData.Words(inst["views"]).Select(v => TSIData.Find(Data.Views, "view", v)).Where(v => v != null).Select(v =>
                {
                    var intervals = Intervals(v).Select(iv =>
                    {
                        var range = bars[iv.Interval.Type == TSI_INTERVAL_TYPE.Minute ? 0 : 1];
                        var facts = TSIData.Words(v["facts"]).Select(name => TSIData.Find(Data.Facts, "fact", name)).Where(x => x != null).Select(x =>
                        {
                            var units = new TSI_DISPLAYUNITS { Format = TSI_DISPLAYUNIT_FORMAT.DECIMAL, Value = x["valuetype"] == "PRICE" ? TSIData.Int(inst["decimals"]) : 0 };
                            return new TSI_FACTINFO
                            {
                                Name = x["fact"], Description = x["description"], ScalingFactor = TSIData.Real(x["scale"]),
                                Type = TSIData.Enum<TSI_TYPE>(x["type"]), ValueType = TSIData.Enum<TSI_VALUETYPE>(x["valuetype"]),
                                DataRange = new TSI_DATERANGE
                                {
                                    StartTime = new TSI_DATETIME { DateTime = range.Count > 0 ? range[0].T : NAValues.Instance.DateTime },
                                    EndTime = new TSI_DATETIME { DateTime = range.Count > 0 ? range[range.Count - 1].T : NAValues.Instance.DateTime }
                                },
                                ExtendedInfo = pins.Pin(new TSI_FACTINFO_EX { ScaledDisplayUnits = units, UnscaledDisplayUnits = units })
                            };
                        }).ToArray();
                        iv.FactList = pins.Pin(facts); iv.FactCount = (uint)facts.Length;
                        return iv;
                    }).ToArray();
                    return new TSI_VIEWINFO
                    {
                        Name = v["view"], LongDesc = v["longdesc"], ShortDesc = v["shortdesc"], Flags = TSIData.Enum<TSI_VIEWFLAGS>(v["flags"]),
                        IntervalList = pins.Pin(intervals), IntervalCount = (uint)intervals.Length
                    };
                }).ToArray();
                r.Post(TSI_MSG.GET_VIEWLIST, TSI_RESULT.OK, views, pins);
            }
            return TSI_RESULT.OK;
        }

        /// <summary>The feeds: GET_FEEDS; FEED_ADD follows when a feed comes up.</summary>
        public TSI_RESULT GetFeeds(uint connectionId, TSI_CALLBACK callback, out uint requestId, uint tag)
        {
            requestId = 0;
            if (!TSI6Module.IsConnection(connectionId)) return TSI_RESULT.ERR_INVALID_ID;
            var r = TSI6Module.NewRequest(connectionId, callback, (IntPtr)tag, "feeds");
            requestId = r.Id;
            lock (TSI6Module.Sync)
                r.Post(TSI_MSG.GET_FEEDS, TSI_RESULT.OK, Data.Feeds.Select(f => new TSI_FEEDITEM { Name = f["feed"], State = (uint)TSIData.Int(f["state"]) }).ToArray());
            return TSI_RESULT.OK;
        }

        public TSI_RESULT Close(uint requestId) { return TSI6Module.Close(requestId); }
    }
}
