// STAND-IN, not the real thing: the data behind the stand-in for the desktop's native TSI6 library
// (its interop facade). Everything is read from the plain CSV files in stubs/data/tsi/; each file's "#" lines describe its columns.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    /// <summary>One bar (or point): time (UTC for minute bars, the trade date for daily bars), OHLCV, count of points; NaN = not available.</summary>
    sealed class TSIBar
    {
        public DateTime T; public double O, H, L, C, V; public int N = 1;
        public TSIBar Clone() { return (TSIBar)MemberwiseClone(); }
        public void Merge(TSIBar b)
        {
            if (double.IsNaN(O)) O = b.O;
            H = Max(H, b.H, true); L = Max(L, b.L, false);
            if (!double.IsNaN(b.C)) C = b.C;
            V = double.IsNaN(V) ? b.V : double.IsNaN(b.V) ? V : V + b.V;
            N += b.N;
        }
        static double Max(double a, double b, bool max) { return double.IsNaN(a) ? b : double.IsNaN(b) ? a : max ? Math.Max(a, b) : Math.Min(a, b); }
        public bool Same(TSIBar b) { return b != null && T == b.T && O.Equals(b.O) && H.Equals(b.H) && L.Equals(b.L) && C.Equals(b.C) && V.Equals(b.V) && N == b.N; }
    }

    /// <summary>A time zone from timezones.csv: offsets in minutes; summer time between the month/day/time of SummerStart and SummerEnd (UTC) of each year.</summary>
    sealed class TSIZone
    {
        public string Code, Name; public int Offset, SummerOffset; public DateTime? SummerStart, SummerEnd;

        int OffsetAt(DateTime utc)
        {
            if (SummerStart == null || SummerEnd == null) return Offset;
            DateTime s = SummerStart.Value.AddYears(utc.Year - SummerStart.Value.Year), e = SummerEnd.Value.AddYears(utc.Year - SummerEnd.Value.Year);
            return Offset + (utc >= s && utc < e ? SummerOffset : 0);
        }
        public DateTime ToLocal(DateTime utc) { return utc.AddMinutes(OffsetAt(utc)); }
        public DateTime ToUtc(DateTime local) { return local.AddMinutes(-OffsetAt(local.AddMinutes(-Offset))); }
    }

    /// <summary>The CSV files of stubs/data/tsi: one row per line, the first line names the columns, "#" lines are comments.</summary>
    sealed class TSIData
    {
        public readonly string Folder;
        public readonly List<Dictionary<string, string>> Feeds, Instruments, Views, Facts, Exchanges, Currencies, Units;
        public readonly Dictionary<string, TSIZone> Zones = new Dictionary<string, TSIZone>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, List<TSIBar>[]> _bars = new Dictionary<string, List<TSIBar>[]>(StringComparer.OrdinalIgnoreCase);

        public TSIData(string folder)
        {
            Folder = folder;
            Feeds = Read("feeds.csv"); Instruments = Read("instruments.csv"); Views = Read("views.csv"); Facts = Read("facts.csv");
            Exchanges = Read("exchanges.csv"); Currencies = Read("currencies.csv"); Units = Read("units.csv");
            foreach (var z in Read("timezones.csv"))
                Zones[z["code"]] = new TSIZone { Code = z["code"], Name = z["name"], Offset = Int(z["offset"]), SummerOffset = Int(z["summeroffset"]), SummerStart = Date(z["summerstart"]), SummerEnd = Date(z["summerend"]) };
        }

        /// <summary>The data folder: ZENRANIX_STUBS_DATA, else stubs/data found above the library's folder; then its "tsi" folder.</summary>
        public static string FindFolder()
        {
            string root = Environment.GetEnvironmentVariable("ZENRANIX_STUBS_DATA");
            for (var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(TSIData).Assembly.Location) ?? AppContext.BaseDirectory); string.IsNullOrEmpty(root) && dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "data"))) root = Path.Combine(dir.FullName, "stubs", "data");
            return root == null ? null : Path.Combine(root, "tsi");
        }

        List<Dictionary<string, string>> Read(string file)
        {
            var lines = File.ReadAllLines(Path.Combine(Folder, file)).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).ToList();
            string[] head = lines[0].Split(',').Select(h => h.Trim()).ToArray();
            return lines.Skip(1).Select(l =>
            {
                string[] cells = l.Split(',');
                var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < head.Length; i++) row[head[i]] = i < cells.Length ? cells[i].Trim() : "";
                return row;
            }).ToList();
        }

        public static int Int(string s) { return string.IsNullOrEmpty(s) ? 0 : int.Parse(s, CultureInfo.InvariantCulture); }
        public static double Real(string s) { return string.IsNullOrEmpty(s) ? double.NaN : double.Parse(s, CultureInfo.InvariantCulture); }
        public static DateTime? Date(string s) { return string.IsNullOrEmpty(s) ? (DateTime?)null : DateTime.Parse(s, CultureInfo.InvariantCulture); }
        public static T Enum<T>(string s) where T : struct { return string.IsNullOrEmpty(s) ? default(T) : (T)System.Enum.Parse(typeof(T), s.Trim().Replace(' ', ','), true); }
        public static string[] Words(string s, char sep = ' ') { return (s ?? "").Split(new[] { sep }, StringSplitOptions.RemoveEmptyEntries).Select(w => w.Trim()).ToArray(); }

        public static Dictionary<string, string> Find(List<Dictionary<string, string>> rows, string column, string value)
        {
            return rows.FirstOrDefault(r => string.Equals(r[column], value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The feed of that name; an empty name is the feed flagged DEFAULT.</summary>
        public Dictionary<string, string> Feed(string name)
        {
            return string.IsNullOrEmpty(name) ? Feeds.FirstOrDefault(f => Enum<TSI_FEEDFLAGS>(f["flags"]).HasFlag(TSI_FEEDFLAGS.DEFAULT)) : Find(Feeds, "feed", name);
        }

        public Dictionary<string, string> Instrument(string symbol) { return Find(Instruments, "symbol", symbol ?? ""); }

        public TSIZone Zone(string code) { TSIZone z; return code != null && Zones.TryGetValue(code, out z) ? z : null; }

        /// <summary>The stored series of a symbol on a feed: [0] minute bars (UTC), [1] daily bars; null when the feed does not carry the symbol.</summary>
        public List<TSIBar>[] Bars(string feed, string symbol)
        {
            lock (_bars)
            {
                string key = feed + "/" + symbol, path = Path.Combine(Folder, "bars", feed, symbol + ".csv");
                if (!_bars.ContainsKey(key) && File.Exists(path))
                {
                    var series = new[] { new List<TSIBar>(), new List<TSIBar>() };
                    foreach (var r in Read(Path.Combine("bars", feed, symbol + ".csv")))
                    {
                        var t = Date(r["time"]).Value;
                        series[r["time"].Length > 10 ? 0 : 1].Add(new TSIBar { T = t, O = Real(r["open"]), H = Real(r["high"]), L = Real(r["low"]), C = Real(r["close"]), V = Real(r["volume"]) });
                    }
                    foreach (var s in series) s.Sort((a, b) => a.T.CompareTo(b.T));
                    _bars[key] = series;
                }
                return _bars.TryGetValue(key, out var found) ? found : null;
            }
        }

        /// <summary>The sessions column of an instrument: "Mon-Fri 09:30-16:00 Normal;..." (exchange time; an end at or before the start ends the next day),
        /// or "2025-12-24 09:30-13:00 Normal" for a special day.</summary>
        public static TSI_AITEM_TRADINGSESSIONSET[] Sessions(Dictionary<string, string> inst)
        {
            var sets = new List<TSI_AITEM_TRADINGSESSIONSET>();
            foreach (string item in Words(inst["sessions"], ';'))
            {
                string[] w = Words(item);
                DateTime? special = char.IsDigit(w[0][0]) ? Date(w[0]) : null;
                string[] days = special != null ? new[] { special.Value.DayOfWeek.ToString().Substring(0, 3) } : w[0].Split('-');
                int first = Day(days[0]), last = Day(days[days.Length - 1]);
                string[] hm = w[1].Split('-');
                TimeSpan start = TimeSpan.Parse(hm[0], CultureInfo.InvariantCulture), end = TimeSpan.Parse(hm[1], CultureInfo.InvariantCulture);
                var sessions = new List<TSI_AITEM_TRADINGSESSION>();
                for (int d = first; ; d = (d + 1) % 7)
                {
                    sessions.Add(new TSI_AITEM_TRADINGSESSION
                    {
                        StartDay = (TSI_WEEKDAY)(end <= start ? (d + 6) % 7 : d), StartTime = start, EndDay = (TSI_WEEKDAY)d, EndTime = end,
                        TradeDays = (TSI_AITEM_TRADINGSESSIONHISTORY_TRADEDAY_MASK)(1u << ((d + 6) % 7)),
                        Classification = w.Length > 2 ? Enum<TSI_SESSION_CLASSIFICATION>(w[2]) : TSI_SESSION_CLASSIFICATION.Normal
                    });
                    if (d == last) break;
                }
                int at = sets.FindIndex(s => special == null ? s.Mask == 0 : s.SpecialDay.DateTime == special.Value);
                if (at >= 0) { var s = sets[at]; s.Sessions = s.Sessions.Concat(sessions).ToArray(); sets[at] = s; continue; }
                sets.Add(new TSI_AITEM_TRADINGSESSIONSET
                {
                    Mask = special != null ? TSI_AITEM_TRADINGSESSIONHISTORY_SESSION_SET_MASK.SPECIALDAY : 0,
                    SpecialDay = new TSI_DATETIME { DateTime = special ?? NAValues.Instance.DateTime },
                    ValidFrom = new TSI_DATETIME { DateTime = NAValues.Instance.DateTime }, ValidTo = new TSI_DATETIME { DateTime = NAValues.Instance.DateTime },
                    TimeZone = inst["timezone"], Sessions = sessions.ToArray()
                });
            }
            return sets.ToArray();
        }

        static int Day(string name) { return Array.FindIndex(new[] { "sun", "mon", "tue", "wed", "thu", "fri", "sat" }, n => name.StartsWith(n, StringComparison.OrdinalIgnoreCase)); }

        /// <summary>Whether an exchange-local time lies in one of the instrument's weekly sessions.</summary>
        public static bool InSession(TSI_AITEM_TRADINGSESSIONSET[] sets, DateTime local)
        {
            foreach (var set in sets)
                foreach (var s in set.Sessions)
                {
                    bool special = set.Mask.HasFlag(TSI_AITEM_TRADINGSESSIONHISTORY_SESSION_SET_MASK.SPECIALDAY);
                    DateTime day = local.Date.AddDays((int)s.StartDay - (int)local.DayOfWeek), from = day + s.StartTime;
                    DateTime to = day.AddDays(((int)s.EndDay - (int)s.StartDay + 7) % 7) + s.EndTime;
                    if (special ? local >= set.SpecialDay.DateTime + s.StartTime && local < set.SpecialDay.DateTime + s.EndTime
                                : (local >= from && local < to) || (local >= from.AddDays(-7) && local < to.AddDays(-7)))
                        return true;
                }
            return false;
        }
    }
}
