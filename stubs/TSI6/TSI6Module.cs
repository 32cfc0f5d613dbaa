// STAND-IN, not the real thing: the module entry of the interop facade of the desktop's native TSI6
// library (TSI6.DLL), which cannot be had here. It answers from the files in stubs/data/tsi/ and
// calls back on a background thread, after the call that made the request has returned.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    static class TSI6Module
    {
        internal static readonly object Sync = new object();
        internal static TSIData Data;
        internal static readonly Dictionary<uint, TSIRequest> Requests = new Dictionary<uint, TSIRequest>();
        static uint _lastId;
        static readonly Dictionary<Type, object> _interfaces = new Dictionary<Type, object>
        {
            { typeof(TSI_ICONNECTXML), new TSI_ICONNECTXML() }, { typeof(TSI_IPARTIALFAILURE), new TSI_IPARTIALFAILURE() },
            { typeof(TSI_ILITE), new TSI_ILITE() }, { typeof(TSI_ITASFILTER), new TSI_ITASFILTER() }, { typeof(TSI_IASSET), new TSI_IASSET() },
            { typeof(TSI_IASSETTYPELIST_HELPER), new TSI_IASSETTYPELIST_HELPER() }, { typeof(TSI_ITABLE), new TSI_ITABLE() }
        };

        /// <summary>Loads the library (the stand-in: reads its data folder); path = the library file, null for the default one.</summary>
        public static bool Load(string path)
        {
            string folder = TSIData.FindFolder();
            try
            {
                lock (Sync) Data = Data ?? new TSIData(folder);
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("TSI6 stand-in: cannot read the data in {0}: {1}", folder, ex.Message);
                return false;
            }
        }

        /// <summary>Unloads the library: every connection and request ends, no more callbacks.</summary>
        public static void Unload()
        {
            lock (Sync)
            {
                foreach (var r in Requests.Values) r.Closed = true;
                Requests.Clear();
                Data = null;
            }
        }

        /// <summary>The library's interface of type T; false (and null) when the library is not loaded.</summary>
        public static bool QueryInterface<T>(out T intf) where T : class
        {
            object o;
            intf = Data != null && _interfaces.TryGetValue(typeof(T), out o) ? (T)o : null;
            return intf != null;
        }

        internal static TSIRequest NewRequest(uint connection, TSI_CALLBACK cb, IntPtr tag, string kind)
        {
            lock (Sync)
            {
                var r = new TSIRequest { Id = ++_lastId, Connection = connection, Callback = cb, Tag = tag, Kind = kind };
                Requests[r.Id] = r;
                return r;
            }
        }

        internal static bool IsConnection(uint id) { lock (Sync) return Requests.TryGetValue(id, out var r) && r.Kind == "connection"; }

        /// <summary>Ends a request (or a connection with all its requests); its pending callbacks are dropped.</summary>
        internal static TSI_RESULT Close(uint id)
        {
            lock (Sync)
            {
                if (!Requests.TryGetValue(id, out var r)) return TSI_RESULT.ERR_INVALID_ID;
                foreach (var x in Requests.Values.Where(x => x == r || x.Connection == id).ToList()) { x.Closed = true; Requests.Remove(x.Id); }
                return TSI_RESULT.OK;
            }
        }

        /// <summary>TESTS ONLY: appends a point (a minute bar at a UTC time) to a symbol of a feed, updates the day's daily bar,
        /// and pushes DATA_NEW_POINT / DATA_UPDATE_LAST to each open GetData request with UPDATES on that symbol.</summary>
        internal static void AppendPoint(string feed, string symbol, DateTime utc, double open, double high, double low, double close, double volume)
        {
            TSI_ILITE.Append(feed, symbol, new TSIBar { T = utc, O = open, H = high, L = low, C = close, V = volume });
        }

        /// <summary>TESTS ONLY: a new (historic) feed comes up: it joins the feed list, FEED_ADD goes to each open GetFeeds request.</summary>
        internal static void AddFeed(string name)
        {
            lock (Sync)
            {
                if (Data.Feed(name) == null)
                    Data.Feeds.Add(new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "feed", name }, { "flags", "HISTORIC" }, { "state", "1" } });
                foreach (var r in Requests.Values.Where(r => r.Kind == "feeds"))
                    r.Post(TSI_MSG.FEED_ADD, TSI_RESULT.OK, new TSI_FEEDITEM { Name = name, State = 1 });
            }
        }
    }

    /// <summary>Reads back the opaque payload handles that the callbacks carry.</summary>
    static class TSIMarshal
    {
        public static T PtrToStructure<T>(IntPtr p) { return p == IntPtr.Zero ? default(T) : (T)GCHandle.FromIntPtr(p).Target; }

        public static int ReadInt32(IntPtr p) { return PtrToStructure<int>(p); }

        internal static T[] ReadArray<T>(IntPtr p, uint count) { var a = PtrToStructure<T[]>(p) ?? new T[0]; return a.Length > count ? a.Take((int)count).ToArray() : a; }
    }

    /// <summary>The handles of one callback's payload, freed once the callback has returned.</summary>
    sealed class TSIPins : List<GCHandle>
    {
        public IntPtr Pin(object o)
        {
            if (o == null) return IntPtr.Zero;
            var h = GCHandle.Alloc(o);
            Add(h);
            return GCHandle.ToIntPtr(h);
        }
    }

    /// <summary>A connection or request. As on the host's one TSI callback thread, the callbacks of all requests
    /// run one at a time in the order they were posted, each a moment after it was posted (so after the call returned).</summary>
    sealed class TSIRequest
    {
        internal const int DelayMs = 50;
        static readonly object ChainSync = new object();
        static Task _chain = Task.CompletedTask;
        public uint Id, Connection; public TSI_CALLBACK Callback; public IntPtr Tag; public string Kind;
        public volatile bool Closed;
        public object Live;

        public void Post(TSI_MSG msg, TSI_RESULT status, object data = null, TSIPins pins = null)
        {
            pins = pins ?? new TSIPins();
            IntPtr p = pins.Pin(data);
            DateTime due = DateTime.UtcNow.AddMilliseconds(DelayMs);
            lock (ChainSync)
                _chain = _chain.ContinueWith(_ =>
                {
                    TimeSpan wait = due - DateTime.UtcNow;
                    if (wait > TimeSpan.Zero) Thread.Sleep(wait);
                    try { if (!Closed) Callback(Id, msg, status, p, Tag); }
                    catch (Exception ex) { Trace.TraceError("TSI6 stand-in: callback {0} of request {1} threw: {2}", msg, Id, ex); }
                    finally { foreach (var h in pins) h.Free(); }
                }, TaskScheduler.Default);
        }
    }
}
