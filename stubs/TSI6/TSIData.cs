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
    internal sealed class TSIBar
    {
        public DateTime Time;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public double Volume;
        public int Count = 1;

        public TSIBar Clone()
        {
            return (TSIBar)MemberwiseClone();
        }

        public void Merge(TSIBar other)
        {
            if (double.IsNaN(Open))
            {
                Open = other.Open;
            }
            High = Extreme(High, other.High, true);
            Low = Extreme(Low, other.Low, false);
            if (!double.IsNaN(other.Close))
            {
                Close = other.Close;
            }
            Volume = double.IsNaN(Volume) ? other.Volume : double.IsNaN(other.Volume) ? Volume : Volume + other.Volume;
            Count += other.Count;
        }

        /// <summary>The higher (or lower) of two values, the one that is a number when the other is NaN.</summary>
        private static double Extreme(double current, double other, bool highest)
        {
            return double.IsNaN(current) ? other : double.IsNaN(other) ? current : highest ? Math.Max(current, other) : Math.Min(current, other);
        }

        public bool Same(TSIBar other)
        {
            return other != null && Time == other.Time && Open.Equals(other.Open) && High.Equals(other.High) && Low.Equals(other.Low)
                && Close.Equals(other.Close) && Volume.Equals(other.Volume) && Count == other.Count;
        }
    }

    /// <summary>A time zone from timezones.csv: offsets in minutes; summer time between the month/day/time of SummerStart and SummerEnd (UTC) of each year.</summary>
    internal sealed class TSIZone
    {
        public string Code;
        public string Name;
        public int Offset;
        public int SummerOffset;
        public DateTime? SummerStart;
        public DateTime? SummerEnd;

        private int OffsetAt(DateTime utc)
        {
            if (SummerStart == null || SummerEnd == null)
            {
                return Offset;
            }
            DateTime summerStart = SummerStart.Value.AddYears(utc.Year - SummerStart.Value.Year);
            DateTime summerEnd = SummerEnd.Value.AddYears(utc.Year - SummerEnd.Value.Year);
            return Offset + (utc >= summerStart && utc < summerEnd ? SummerOffset : 0);
        }

        public DateTime ToLocal(DateTime utc)
        {
            return utc.AddMinutes(OffsetAt(utc));
        }

        public DateTime ToUtc(DateTime local)
        {
            return local.AddMinutes(-OffsetAt(local.AddMinutes(-Offset)));
        }
    }

    /// <summary>The CSV files of stubs/data/tsi: one row per line, the first line names the columns, "#" lines are comments.</summary>
    internal sealed class TSIData
    {
        public readonly string Folder;
        public readonly List<Dictionary<string, string>> Feeds;
        public readonly List<Dictionary<string, string>> Instruments;
        public readonly List<Dictionary<string, string>> Views;
        public readonly List<Dictionary<string, string>> Facts;
        public readonly List<Dictionary<string, string>> Exchanges;
        public readonly List<Dictionary<string, string>> Currencies;
        public readonly List<Dictionary<string, string>> Units;
        public readonly Dictionary<string, TSIZone> Zones = new Dictionary<string, TSIZone>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<TSIBar>[]> _bars = new Dictionary<string, List<TSIBar>[]>(StringComparer.OrdinalIgnoreCase);

        public TSIData(string folder)
        {
            Folder = folder;
            Feeds = Read("feeds.csv");
            Instruments = Read("instruments.csv");
            Views = Read("views.csv");
            Facts = Read("facts.csv");
            Exchanges = Read("exchanges.csv");
            Currencies = Read("currencies.csv");
            Units = Read("units.csv");
            foreach (var row in Read("timezones.csv"))
            {
                Zones[row["code"]] = new TSIZone
                {
                    Code = row["code"],
                    Name = row["name"],
                    Offset = Int(row["offset"]),
                    SummerOffset = Int(row["summeroffset"]),
                    SummerStart = Date(row["summerstart"]),
                    SummerEnd = Date(row["summerend"])
                };
            }
        }

        /// <summary>The "tsi" folder of the data folder.</summary>
        public static string FindFolder()
        {
            string root = FindRoot();
            return root == null ? null : Path.Combine(root, "tsi");
        }

        /// <summary>The data folder of the stand-ins compiled into the library: ZENRANIX_STUBS_DATA, else stubs/data found above the library's folder.</summary>
        public static string FindRoot()
        {
            string root = Environment.GetEnvironmentVariable("ZENRANIX_STUBS_DATA");
            var start = new DirectoryInfo(Path.GetDirectoryName(typeof(TSIData).Assembly.Location) ?? AppContext.BaseDirectory);
            for (var directory = start; string.IsNullOrEmpty(root) && directory != null; directory = directory.Parent)
            {
                if (Directory.Exists(Path.Combine(directory.FullName, "stubs", "data")))
                {
                    root = Path.Combine(directory.FullName, "stubs", "data");
                }
            }
            return root;
        }

        private List<Dictionary<string, string>> Read(string file)
        {
            var lines = File.ReadAllLines(Path.Combine(Folder, file)).Where(line => line.Trim().Length > 0 && !line.StartsWith("#")).ToList();
            string[] header = lines[0].Split(',').Select(name => name.Trim()).ToArray();
            return lines.Skip(1).Select(line =>
            {
                string[] cells = line.Split(',');
                var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < header.Length; i++)
                {
                    row[header[i]] = i < cells.Length ? cells[i].Trim() : "";
                }
                return row;
            }).ToList();
        }

        public static int Int(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
        }

        public static double Real(string text)
        {
            return string.IsNullOrEmpty(text) ? double.NaN : double.Parse(text, CultureInfo.InvariantCulture);
        }

        public static DateTime? Date(string text)
        {
            return string.IsNullOrEmpty(text) ? (DateTime?)null : DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        public static T Enum<T>(string text) where T : struct
        {
            return string.IsNullOrEmpty(text) ? default(T) : (T)System.Enum.Parse(typeof(T), text.Trim().Replace(' ', ','), true);
        }

        public static string[] Words(string text, char separator = ' ')
        {
            return (text ?? "").Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).Select(word => word.Trim()).ToArray();
        }

        public static Dictionary<string, string> Find(List<Dictionary<string, string>> rows, string column, string value)
        {
            return rows.FirstOrDefault(row => string.Equals(row[column], value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The feed of that name; an empty name is the feed flagged DEFAULT.</summary>
        public Dictionary<string, string> Feed(string name)
        {
            return string.IsNullOrEmpty(name)
                ? Feeds.FirstOrDefault(feed => Enum<TSI_FEEDFLAGS>(feed["flags"]).HasFlag(TSI_FEEDFLAGS.DEFAULT))
                : Find(Feeds, "feed", name);
        }

        public Dictionary<string, string> Instrument(string symbol)
        {
            return Find(Instruments, "symbol", symbol ?? "");
        }

        public TSIZone Zone(string code)
        {
            TSIZone zone;
            return code != null && Zones.TryGetValue(code, out zone) ? zone : null;
        }

        /// <summary>The stored series of a symbol on a feed: [0] minute bars (UTC), [1] daily bars; null when the feed does not carry the symbol.</summary>
        public List<TSIBar>[] Bars(string feed, string symbol)
        {
            lock (_bars)
            {
                string key = feed + "/" + symbol;
                string path = Path.Combine(Folder, "bars", feed, symbol + ".csv");
                if (!_bars.ContainsKey(key) && File.Exists(path))
                {
                    var series = new[] { new List<TSIBar>(), new List<TSIBar>() };
                    foreach (var row in Read(Path.Combine("bars", feed, symbol + ".csv")))
                    {
                        var time = Date(row["time"]).Value;
                        series[row["time"].Length > 10 ? 0 : 1].Add(new TSIBar
                        {
                            Time = time,
                            Open = Real(row["open"]),
                            High = Real(row["high"]),
                            Low = Real(row["low"]),
                            Close = Real(row["close"]),
                            Volume = Real(row["volume"])
                        });
                    }
                    foreach (var list in series)
                    {
                        list.Sort((first, second) => first.Time.CompareTo(second.Time));
                    }
                    _bars[key] = series;
                }
                return _bars.TryGetValue(key, out var found) ? found : null;
            }
        }

        /// <summary>The sessions column of an instrument: "Mon-Fri 09:30-16:00 Normal;..." (exchange time; an end at or before the start ends the next day),
        /// or "2025-12-24 09:30-13:00 Normal" for a special day.</summary>
        public static TSI_AITEM_TRADINGSESSIONSET[] Sessions(Dictionary<string, string> instrument)
        {
            var sets = new List<TSI_AITEM_TRADINGSESSIONSET>();
            foreach (string item in Words(instrument["sessions"], ';'))
            {
                string[] words = Words(item);
                DateTime? special = char.IsDigit(words[0][0]) ? Date(words[0]) : null;
                string[] days = special != null ? new[] { special.Value.DayOfWeek.ToString().Substring(0, 3) } : words[0].Split('-');
                int first = Day(days[0]);
                int last = Day(days[days.Length - 1]);
                string[] hours = words[1].Split('-');
                TimeSpan start = TimeSpan.Parse(hours[0], CultureInfo.InvariantCulture);
                TimeSpan end = TimeSpan.Parse(hours[1], CultureInfo.InvariantCulture);
                var sessions = new List<TSI_AITEM_TRADINGSESSION>();
                for (int day = first; ; day = (day + 1) % 7)
                {
                    sessions.Add(new TSI_AITEM_TRADINGSESSION
                    {
                        StartDay = (TSI_WEEKDAY)(end <= start ? (day + 6) % 7 : day),
                        StartTime = start,
                        EndDay = (TSI_WEEKDAY)day,
                        EndTime = end,
                        TradeDays = (TSI_AITEM_TRADINGSESSIONHISTORY_TRADEDAY_MASK)(1u << ((day + 6) % 7)),
                        Classification = words.Length > 2 ? Enum<TSI_SESSION_CLASSIFICATION>(words[2]) : TSI_SESSION_CLASSIFICATION.Normal
                    });
                    if (day == last)
                    {
                        break;
                    }
                }
                int index = sets.FindIndex(set => special == null ? set.Mask == 0 : set.SpecialDay.DateTime == special.Value);
                if (index >= 0)
                {
                    var set = sets[index];
                    set.Sessions = set.Sessions.Concat(sessions).ToArray();
                    sets[index] = set;
                    continue;
                }
                sets.Add(new TSI_AITEM_TRADINGSESSIONSET
                {
                    Mask = special != null ? TSI_AITEM_TRADINGSESSIONHISTORY_SESSION_SET_MASK.SPECIALDAY : 0,
                    SpecialDay = new TSI_DATETIME { DateTime = special ?? NAValues.Instance.DateTime },
                    ValidFrom = new TSI_DATETIME { DateTime = NAValues.Instance.DateTime },
                    ValidTo = new TSI_DATETIME { DateTime = NAValues.Instance.DateTime },
                    TimeZone = instrument["timezone"],
                    Sessions = sessions.ToArray()
                });
            }
            return sets.ToArray();
        }

        /// <summary>The day of the week (0 = Sunday) that a name starts with: "Mon", "monday"; -1 for none.</summary>
        private static int Day(string name)
        {
            return Array.FindIndex(new[] { "sun", "mon", "tue", "wed", "thu", "fri", "sat" }, prefix => name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Whether an exchange-local time lies in one of the instrument's weekly sessions.</summary>
        public static bool InSession(TSI_AITEM_TRADINGSESSIONSET[] sets, DateTime local)
        {
            foreach (var set in sets)
            {
                foreach (var session in set.Sessions)
                {
                    bool special = set.Mask.HasFlag(TSI_AITEM_TRADINGSESSIONHISTORY_SESSION_SET_MASK.SPECIALDAY);
                    DateTime day = local.Date.AddDays((int)session.StartDay - (int)local.DayOfWeek);
                    DateTime from = day + session.StartTime;
                    DateTime to = day.AddDays(((int)session.EndDay - (int)session.StartDay + 7) % 7) + session.EndTime;
                    if (special ? local >= set.SpecialDay.DateTime + session.StartTime && local < set.SpecialDay.DateTime + session.EndTime
                                : (local >= from && local < to) || (local >= from.AddDays(-7) && local < to.AddDays(-7)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
