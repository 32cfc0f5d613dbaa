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
    internal static class TSI6Module
    {
        internal static readonly object Sync = new object();
        internal static TSIData Data;
        internal static readonly Dictionary<uint, TSIRequest> Requests = new Dictionary<uint, TSIRequest>();
        private static uint _lastId;
        private static readonly Dictionary<Type, object> _interfaces = new Dictionary<Type, object>
        {
            { typeof(TSI_ICONNECTXML), new TSI_ICONNECTXML() },
            { typeof(TSI_IPARTIALFAILURE), new TSI_IPARTIALFAILURE() },
            { typeof(TSI_ILITE), new TSI_ILITE() },
            { typeof(TSI_ITASFILTER), new TSI_ITASFILTER() },
            { typeof(TSI_IASSET), new TSI_IASSET() },
            { typeof(TSI_IASSETTYPELIST_HELPER), new TSI_IASSETTYPELIST_HELPER() },
            { typeof(TSI_ITABLE), new TSI_ITABLE() }
        };

        /// <summary>Loads the library (the stand-in: reads its data folder); path = the library file, null for the default one.</summary>
        public static bool Load(string path)
        {
            string folder = TSIData.FindFolder();
            try
            {
                lock (Sync)
                {
                    Data = Data ?? new TSIData(folder);
                }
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
                foreach (var request in Requests.Values)
                {
                    request.Closed = true;
                }
                Requests.Clear();
                Data = null;
            }
        }

        /// <summary>The library's interface of type T; false (and null) when the library is not loaded.</summary>
        public static bool QueryInterface<T>(out T instance) where T : class
        {
            object found;
            instance = Data != null && _interfaces.TryGetValue(typeof(T), out found) ? (T)found : null;
            return instance != null;
        }

        internal static TSIRequest NewRequest(uint connection, TSI_CALLBACK callback, IntPtr tag, string kind)
        {
            lock (Sync)
            {
                var request = new TSIRequest
                {
                    Id = ++_lastId,
                    Connection = connection,
                    Callback = callback,
                    Tag = tag,
                    Kind = kind
                };
                Requests[request.Id] = request;
                return request;
            }
        }

        internal static bool IsConnection(uint id)
        {
            lock (Sync)
            {
                return Requests.TryGetValue(id, out var request) && request.Kind == "connection";
            }
        }

        /// <summary>Ends a request (or a connection with all its requests); its pending callbacks are dropped.</summary>
        internal static TSI_RESULT Close(uint id)
        {
            lock (Sync)
            {
                if (!Requests.TryGetValue(id, out var request))
                {
                    return TSI_RESULT.ERR_INVALID_ID;
                }
                foreach (var ended in Requests.Values.Where(candidate => candidate == request || candidate.Connection == id).ToList())
                {
                    ended.Closed = true;
                    Requests.Remove(ended.Id);
                }
                return TSI_RESULT.OK;
            }
        }

        /// <summary>TESTS ONLY: appends a point (a minute bar at a UTC time) to a symbol of a feed, updates the day's daily bar,
        /// and pushes DATA_NEW_POINT / DATA_UPDATE_LAST to each open GetData request with UPDATES on that symbol.</summary>
        internal static void AppendPoint(string feed, string symbol, DateTime utc, double open, double high, double low, double close, double volume)
        {
            var point = new TSIBar
            {
                Time = utc,
                Open = open,
                High = high,
                Low = low,
                Close = close,
                Volume = volume
            };
            TSI_ILITE.Append(feed, symbol, point);
        }
    }

    /// <summary>Reads back the opaque payload handles that the callbacks carry.</summary>
    internal static class TSIMarshal
    {
        public static T PtrToStructure<T>(IntPtr pointer)
        {
            return pointer == IntPtr.Zero ? default(T) : (T)GCHandle.FromIntPtr(pointer).Target;
        }

        public static int ReadInt32(IntPtr pointer)
        {
            return PtrToStructure<int>(pointer);
        }

        internal static T[] ReadArray<T>(IntPtr pointer, uint count)
        {
            var array = PtrToStructure<T[]>(pointer) ?? new T[0];
            return array.Length > count ? array.Take((int)count).ToArray() : array;
        }
    }

    /// <summary>The handles of one callback's payload, freed once the callback has returned.</summary>
    internal sealed class TSIPins : List<GCHandle>
    {
        public IntPtr Pin(object payload)
        {
            if (payload == null)
            {
                return IntPtr.Zero;
            }
            var handle = GCHandle.Alloc(payload);
            Add(handle);
            return GCHandle.ToIntPtr(handle);
        }
    }

    /// <summary>A connection or request. As on the host's one TSI callback thread, the callbacks of all requests
    /// run one at a time in the order they were posted, each a moment after it was posted (so after the call returned).</summary>
    internal sealed class TSIRequest
    {
        internal const int DelayMs = 50;
        private static readonly object _chainSync = new object();
        private static Task _chain = Task.CompletedTask;
        public uint Id;
        public uint Connection;
        public TSI_CALLBACK Callback;
        public IntPtr Tag;
        public string Kind;
        public volatile bool Closed;
        public object Live;

        public void Post(TSI_MSG msg, TSI_RESULT status, object data = null, TSIPins pins = null)
        {
            pins = pins ?? new TSIPins();
            IntPtr payload = pins.Pin(data);
            DateTime due = DateTime.UtcNow.AddMilliseconds(DelayMs);
            lock (_chainSync)
            {
                _chain = _chain.ContinueWith(_ =>
                {
                    TimeSpan wait = due - DateTime.UtcNow;
                    if (wait > TimeSpan.Zero)
                    {
                        Thread.Sleep(wait);
                    }
                    try
                    {
                        if (!Closed)
                        {
                            Callback(Id, msg, status, payload, Tag);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError("TSI6 stand-in: callback {0} of request {1} threw: {2}", msg, Id, ex);
                    }
                    finally
                    {
                        foreach (var handle in pins)
                        {
                            handle.Free();
                        }
                    }
                }, TaskScheduler.Default);
            }
        }
    }
}
