// STAND-IN, not the real thing: the desktop's native PIXL real-time client, which Module1 links against.
// It serves one service (IDN_RDF) from the data in stubs/data/pixl (PixlData): a session comes up and reports its
// service; a record subscription gets its status, then the image of the item's stored fields, then an update for each
// later change of the stored data (SetField); an unknown item is closed with its text, and so are the subscriptions of
// an item removed from the data (RemoveItem); a chain adds each stored constituent, completes, then adds, changes or
// removes as the data changes (SetChainItem); an unknown chain gives its error; a QoS subscription gets the item's delay.
// Callbacks come one at a time on the client's own thread, through the virtual tables the callback objects were given
// (Module1.SetVirtualTable); once a subscription is cancelled, no callback of it is made, and cancelling waits for one
// in progress (unless it is cancelled from that callback).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

/// <summary>The client: its sessions and their streams, the data, and the callback thread.</summary>
internal sealed class PixlHost
{
    internal const string ServiceName = "IDN_RDF";
    internal const string ItemNotAvailable = "The requested Item is not available.";

    private static readonly object s_sync = new object();
    private static PixlHost s_current;

    private readonly PixlData _data;
    private readonly BlockingCollection<Action> _callbacks = new BlockingCollection<Action>();
    private readonly Thread _thread;
    private readonly List<PixlSession> _sessions = new List<PixlSession>();
    private object _inCallback;
    private int _lastId;

    private PixlHost(PixlData data)
    {
        _data = data;
        _thread = new Thread(RunCallbacks);
        _thread.Name = "PIXL callbacks";
        _thread.IsBackground = true;
        _thread.Start();
    }

    /// <summary>The started client; null before <see cref="Start"/>.</summary>
    internal static PixlHost Current
    {
        get
        {
            lock (s_sync)
            {
                return s_current;
            }
        }
    }

    /// <summary>The sessions open.</summary>
    internal int SessionCount
    {
        get
        {
            lock (s_sync)
            {
                return _sessions.Count;
            }
        }
    }

    /// <summary>Starts the client once, on the data of stubs/data/pixl.</summary>
    internal static PixlHost Start()
    {
        lock (s_sync)
        {
            if (s_current == null)
            {
                s_current = new PixlHost(new PixlData(PixlData.FindFolder()));
            }
            return s_current;
        }
    }

    /// <summary>Sets a field of an item in the stored data: each subscription of the item gets the update.</summary>
    public static void SetField(string symbol, string field, string value)
    {
        PixlHost host = Start();
        lock (s_sync)
        {
            PixlField changed;
            if (!host._data.SetField(symbol, field, value, out changed))
            {
                return;
            }
            foreach (var stream in host.Streams<PixlRecordStream>())
            {
                if (!stream.IsQoS && !stream.Paused && string.Equals(stream.Symbol, symbol, StringComparison.OrdinalIgnoreCase))
                {
                    host.PostRecord(stream, new List<PixlField> { changed }, false);
                }
            }
        }
    }

    /// <summary>Removes an item from the stored data: each subscription of its record is closed.</summary>
    public static void RemoveItem(string symbol)
    {
        PixlHost host = Start();
        lock (s_sync)
        {
            if (!host._data.RemoveRecord(symbol))
            {
                return;
            }
            foreach (var stream in host.Streams<PixlRecordStream>())
            {
                if (!stream.IsQoS && string.Equals(stream.Symbol, symbol, StringComparison.OrdinalIgnoreCase))
                {
                    host.PostClosed(stream, PIXL_UStatusSubState.Code.None, "CLOSED: " + symbol + ": the item was removed");
                }
            }
        }
    }

    /// <summary>Sets (symbol) or removes (null) the constituent at a position of a chain: each streaming subscription of it is told.</summary>
    public static void SetChainItem(string chain, int position, string symbol)
    {
        PixlHost host = Start();
        lock (s_sync)
        {
            SortedDictionary<int, string> before = host._data.GetChain(chain);
            host._data.SetChainItem(chain, position, symbol);
            string old = null;
            if (before == null || (!before.TryGetValue(position, out old) && symbol == null) || old == symbol)
            {
                return;
            }
            foreach (var stream in host.Streams<PixlChainStream>())
            {
                if (stream.IsStreaming && string.Equals(stream.Symbol, chain, StringComparison.OrdinalIgnoreCase))
                {
                    if (symbol == null)
                    {
                        host.Post(stream, () => stream.Callback(3).Call(stream, position));
                    }
                    else
                    {
                        host.Post(stream, () => stream.CallLink(old == null ? 1 : 2, position, symbol));
                    }
                }
            }
        }
    }

    internal PixlSession OpenSession(string name, string type, IntPtr callback)
    {
        lock (s_sync)
        {
            var session = new PixlSession(this, ++_lastId, name, type, callback);
            _sessions.Add(session);
            return session;
        }
    }

    /// <summary>Starts the events of a session: it is up, and so is its service.</summary>
    internal void Dispatch(PixlSession session)
    {
        Post(session, () => session.CallSessionInfo(session.Name, "Up"));
        Post(session, () => session.CallServiceInfo(PIXL_ServiceDesc.ServiceState.Up, ServiceName));
    }

    internal void CloseSession(PixlSession session)
    {
        lock (s_sync)
        {
            foreach (var stream in session.Streams.ToArray())
            {
                Cancel(stream);
            }
            session.Active = false;
            _sessions.Remove(session);
            WaitOutOfCallback(session);
        }
    }

    /// <summary>Closes every session: the client library is shut down.</summary>
    internal void CloseAllSessions()
    {
        lock (s_sync)
        {
            foreach (var session in _sessions.ToArray())
            {
                CloseSession(session);
            }
        }
    }

    /// <summary>Cancels the chains of a session: its chain manager is closed.</summary>
    internal void CancelChains(PixlSession session)
    {
        lock (s_sync)
        {
            foreach (var stream in session.Streams.ToArray())
            {
                if (stream is PixlChainStream)
                {
                    Cancel(stream);
                }
            }
        }
    }

    internal int NextId()
    {
        return Interlocked.Increment(ref _lastId);
    }

    /// <summary>Opens a record (or QoS) stream: its status, then its image, or its QoS.</summary>
    internal void Open(PixlRecordStream stream)
    {
        lock (s_sync)
        {
            Add(stream);
            if (stream.Service != ServiceName)
            {
                PostClosed(stream, PIXL_UStatusSubState.Code.NoResource, "CLOSED: " + stream.Symbol + ": service " + stream.Service + " is not available");
            }
            else if (stream.IsQoS)
            {
                int? delay = _data.GetDelay(stream.Symbol);
                if (delay == null)
                {
                    PostClosed(stream, PIXL_UStatusSubState.Code.BadName, "CLOSED: " + stream.Symbol + ": " + ItemNotAvailable);
                    return;
                }
                Post(stream, () => stream.CallStatus(PIXL_UStatusSubState.State.Ok, PIXL_UStatusSubState.Code.None, "OK"));
                Post(stream, () => stream.CallQoS(delay.Value));
            }
            else
            {
                PostImage(stream);
            }
        }
    }

    /// <summary>Opens a chain stream: each constituent is added, then the chain completes; or the chain's error.</summary>
    internal void Open(PixlChainStream stream)
    {
        lock (s_sync)
        {
            Add(stream);
            SortedDictionary<int, string> chain = stream.Service == ServiceName ? _data.GetChain(stream.Symbol) : null;
            if (chain == null)
            {
                Post(stream, () => stream.CallError(PIXL_UChainError.InvalidSymbolTopic, ItemNotAvailable));
                Post(stream, () => stream.CallStatus(PIXL_UStatusSubState.State.Closed, PIXL_UStatusSubState.Code.BadName, "CLOSED: " + stream.Symbol + ": " + ItemNotAvailable));
                return;
            }
            Post(stream, () => stream.CallStatus(PIXL_UStatusSubState.State.Ok, PIXL_UStatusSubState.Code.None, "OK"));
            foreach (var constituent in chain)
            {
                Post(stream, () => stream.CallLink(1, constituent.Key, constituent.Value));
            }
            Post(stream, () => stream.Callback(0).Call(stream, IntPtr.Zero));
            if (!stream.IsStreaming)
            {
                PostClosed(stream, PIXL_UStatusSubState.Code.None, "CLOSED: " + stream.Symbol + ": snapshot complete");
            }
        }
    }

    internal void Pause(PixlStream stream)
    {
        lock (s_sync)
        {
            stream.Paused = true;
        }
    }

    /// <summary>Resumes a stream: a fresh image, then updates again.</summary>
    internal void Resume(PixlStream stream)
    {
        lock (s_sync)
        {
            var recordStream = stream as PixlRecordStream;
            if (stream.Active && stream.Paused && recordStream != null)
            {
                stream.Paused = false;
                if (!recordStream.IsQoS)
                {
                    PostImage(recordStream);
                }
            }
            stream.Paused = false;
        }
    }

    /// <summary>Cancels a stream: none of its callbacks is made any more.</summary>
    internal void Cancel(PixlStream stream)
    {
        lock (s_sync)
        {
            stream.Active = false;
            stream.Session.Streams.Remove(stream);
            WaitOutOfCallback(stream);
        }
    }

    private void Add(PixlStream stream)
    {
        stream.Active = true;
        stream.Session.Streams.Add(stream);
    }

    private IEnumerable<T> Streams<T>() where T : PixlStream
    {
        var streams = new List<T>();
        foreach (var session in _sessions)
        {
            foreach (var stream in session.Streams)
            {
                if (stream is T)
                {
                    streams.Add((T)stream);
                }
            }
        }
        return streams;
    }

    private void PostImage(PixlRecordStream stream)
    {
        List<PixlField> record = _data.GetRecord(stream.Symbol);
        if (record == null)
        {
            PostClosed(stream, PIXL_UStatusSubState.Code.BadName, "CLOSED: " + stream.Symbol + ": " + ItemNotAvailable);
            return;
        }
        Post(stream, () => stream.CallStatus(PIXL_UStatusSubState.State.Ok, PIXL_UStatusSubState.Code.None, "OK"));
        PostRecord(stream, record, true);
        if (stream.Mode == PIXL_PSOpenMode.OpenMode.ImageOnly)
        {
            PostClosed(stream, PIXL_UStatusSubState.Code.None, "CLOSED: " + stream.Symbol + ": image delivered");
        }
    }

    private void PostRecord(PixlRecordStream stream, List<PixlField> fields, bool isImage)
    {
        Post(stream, () => stream.CallRecord(fields, isImage));
    }

    /// <summary>The stream's last callback: closed, with the reason and its text.</summary>
    private void PostClosed(PixlStream stream, PIXL_UStatusSubState.Code code, string text)
    {
        Post(stream, () =>
        {
            stream.Active = false;
            stream.CallStatus(PIXL_UStatusSubState.State.Closed, code, text);
        });
    }

    private void Post(PixlTarget target, Action call)
    {
        _callbacks.Add(() => Deliver(target, call));
    }

    private void Deliver(PixlTarget target, Action call)
    {
        lock (s_sync)
        {
            if (!target.Active)
            {
                return;
            }
            _inCallback = target;
        }
        try
        {
            call();
        }
        finally
        {
            lock (s_sync)
            {
                _inCallback = null;
                Monitor.PulseAll(s_sync);
            }
        }
    }

    /// <summary>Under the lock: waits until no callback of the target runs, unless the caller is that callback.</summary>
    private void WaitOutOfCallback(object target)
    {
        while (_inCallback == target && Thread.CurrentThread != _thread)
        {
            Monitor.Wait(s_sync);
        }
    }

    private void RunCallbacks()
    {
        foreach (Action callback in _callbacks.GetConsumingEnumerable())
        {
            callback();
        }
    }
}

/// <summary>What the client calls back: a session or a stream, until it is closed.</summary>
internal abstract class PixlTarget
{
    public volatile bool Active = true;

    /// <summary>Native strings, records and statuses of one callback live until it returns.</summary>
    protected static unsafe sbyte* Text(string text, List<IntPtr> owned)
    {
        IntPtr chars = Marshal.StringToCoTaskMemUTF8(text);
        owned.Add(chars);
        return (sbyte*)chars;
    }

    protected static IntPtr Handle(object state, List<GCHandle> owned)
    {
        GCHandle handle = GCHandle.Alloc(state);
        owned.Add(handle);
        return GCHandle.ToIntPtr(handle);
    }

    protected static void Free(List<IntPtr> texts, List<GCHandle> handles)
    {
        foreach (IntPtr text in texts)
        {
            Marshal.FreeCoTaskMem(text);
        }
        foreach (GCHandle handle in handles)
        {
            handle.Free();
        }
    }

    /// <summary>The functions of a callback object; null once it is destroyed.</summary>
    protected static unsafe void** Table(IntPtr callback)
    {
        return callback == IntPtr.Zero ? null : Module1.GetVirtualTable((void*)callback);
    }
}

internal sealed class PixlSession : PixlTarget
{
    public readonly PixlHost Host;
    public readonly int Id;
    public readonly string Name;
    public readonly string Type;
    public readonly IntPtr Callback;
    public readonly List<PixlStream> Streams = new List<PixlStream>();
    public IntPtr Pointer;
    public IntPtr ChainManager;

    public PixlSession(PixlHost host, int id, string name, string type, IntPtr callback)
    {
        Host = host;
        Id = id;
        Name = name;
        Type = type;
        Callback = callback;
    }

    public unsafe void CallSessionInfo(string title, string data)
    {
        void** table = Table(Callback);
        if (table == null)
        {
            return;
        }
        var texts = new List<IntPtr>();
        try
        {
            ((delegate*<void*, PIXL_USessionSub*, int, sbyte*, sbyte*, void>)table[0])((void*)Callback, (PIXL_USessionSub*)Pointer, Id, Text(title, texts), Text(data, texts));
        }
        finally
        {
            Free(texts, new List<GCHandle>());
        }
    }

    public unsafe void CallServiceInfo(PIXL_ServiceDesc.ServiceState state, string service)
    {
        void** table = Table(Callback);
        if (table == null)
        {
            return;
        }
        var texts = new List<IntPtr>();
        try
        {
            ((delegate*<void*, PIXL_USessionSub*, PIXL_ServiceDesc.ServiceState, sbyte*, void>)table[1])((void*)Callback, (PIXL_USessionSub*)Pointer, state, Text(service, texts));
        }
        finally
        {
            Free(texts, new List<GCHandle>());
        }
    }
}

/// <summary>A status as the client reports it.</summary>
internal sealed class PixlStatus
{
    public PIXL_UStatusSubState.State State;
    public PIXL_UStatusSubState.Code Code;
    public IntPtr Text;
}

/// <summary>The QoS of an item.</summary>
internal sealed class PixlQoS
{
    public IntPtr Name;
    public int Delay;
}

internal abstract class PixlStream : PixlTarget
{
    public PixlSession Session;
    public string Service;
    public string Symbol;
    public volatile bool Paused;

    public abstract void CallStatus(PIXL_UStatusSubState.State state, PIXL_UStatusSubState.Code code, string text);

    protected static IntPtr Status(PIXL_UStatusSubState.State state, PIXL_UStatusSubState.Code code, string text, List<IntPtr> texts, List<GCHandle> handles)
    {
        var status = new PixlStatus();
        status.State = state;
        status.Code = code;
        unsafe
        {
            status.Text = (IntPtr)Text(text, texts);
        }
        return Handle(status, handles);
    }
}

/// <summary>A level 1 or QoS subscription: its handle and its callback objects by kind.</summary>
internal sealed class PixlRecordStream : PixlStream
{
    public IntPtr SubscribeHandle;
    public Dictionary<int, IntPtr> Callbacks;
    public PIXL_PSOpenMode.OpenMode Mode;
    public bool IsQoS;

    private IntPtr CallbackOf(int kind)
    {
        IntPtr callback;
        return Callbacks.TryGetValue(kind, out callback) ? callback : IntPtr.Zero;
    }

    public override unsafe void CallStatus(PIXL_UStatusSubState.State state, PIXL_UStatusSubState.Code code, string text)
    {
        IntPtr callback = CallbackOf(PIXL_CallbackInfoSub.Status);
        void** table = Table(callback);
        if (table == null)
        {
            return;
        }
        var texts = new List<IntPtr>();
        var handles = new List<GCHandle>();
        try
        {
            IntPtr status = Status(state, code, text, texts, handles);
            ((delegate*<void*, PIXL_USessionSub*, PIXL_SubscribeHandle*, PIXL_UStatusSub*, bool, void>)table[0])((void*)callback, (PIXL_USessionSub*)Session.Pointer, (PIXL_SubscribeHandle*)SubscribeHandle, (PIXL_UStatusSub*)status, false);
        }
        finally
        {
            Free(texts, handles);
        }
    }

    public unsafe void CallRecord(List<PixlField> fields, bool isImage)
    {
        IntPtr callback = CallbackOf(PIXL_CallbackInfoSub.Record);
        void** table = Table(callback);
        if (table == null)
        {
            return;
        }
        var handles = new List<GCHandle>();
        try
        {
            IntPtr record = Handle(fields, handles);
            if (isImage)
            {
                ((delegate*<void*, PIXL_USessionSub*, PIXL_SubscribeHandle*, PIXL_URecSub*, void>)table[0])((void*)callback, (PIXL_USessionSub*)Session.Pointer, (PIXL_SubscribeHandle*)SubscribeHandle, (PIXL_URecSub*)record);
            }
            else
            {
                ((delegate*<void*, PIXL_USessionSub*, PIXL_SubscribeHandle*, PIXL_URecSub*, PIXL_URecSubDelta*, void>)table[1])((void*)callback, (PIXL_USessionSub*)Session.Pointer, (PIXL_SubscribeHandle*)SubscribeHandle, (PIXL_URecSub*)record, (PIXL_URecSubDelta*)record);
            }
        }
        finally
        {
            Free(new List<IntPtr>(), handles);
        }
    }

    public unsafe void CallQoS(int delay)
    {
        IntPtr callback = CallbackOf(PIXL_CallbackInfoSub.QoS);
        void** table = Table(callback);
        if (table == null)
        {
            return;
        }
        var texts = new List<IntPtr>();
        var handles = new List<GCHandle>();
        try
        {
            var qos = new PixlQoS();
            qos.Name = (IntPtr)Text(Symbol, texts);
            qos.Delay = delay;
            ((delegate*<void*, PIXL_USessionSub*, PIXL_SubscribeHandle*, PIXL_UQoSSub*, void>)table[0])((void*)callback, (PIXL_USessionSub*)Session.Pointer, (PIXL_SubscribeHandle*)SubscribeHandle, (PIXL_UQoSSub*)Handle(qos, handles));
        }
        finally
        {
            Free(texts, handles);
        }
    }
}

/// <summary>A chain subscription: its manager, handle and article callback object.</summary>
internal sealed class PixlChainStream : PixlStream
{
    public IntPtr Manager;
    public IntPtr ChainHandle;
    public IntPtr ArticleCallback;
    public bool IsStreaming;

    /// <summary>The function of a slot of the article callback: 0 complete, 1 add, 2 change, 3 remove, 4 error, 5 status.</summary>
    public unsafe PixlChainCall Callback(int slot)
    {
        void** table = Table(ArticleCallback);
        return new PixlChainCall(table == null ? null : table[slot], ArticleCallback);
    }

    public unsafe void CallLink(int slot, int position, string link)
    {
        PixlChainCall call = Callback(slot);
        var texts = new List<IntPtr>();
        try
        {
            call.Call(this, position, Text(link, texts));
        }
        finally
        {
            Free(texts, new List<GCHandle>());
        }
    }

    public unsafe void CallError(PIXL_UChainError code, string text)
    {
        PixlChainCall call = Callback(4);
        var texts = new List<IntPtr>();
        try
        {
            call.Call(this, code, Text(text, texts));
        }
        finally
        {
            Free(texts, new List<GCHandle>());
        }
    }

    public override unsafe void CallStatus(PIXL_UStatusSubState.State state, PIXL_UStatusSubState.Code code, string text)
    {
        PixlChainCall call = Callback(5);
        var texts = new List<IntPtr>();
        var handles = new List<GCHandle>();
        try
        {
            call.Call(this, (PIXL_UStatusSub*)Status(state, code, text, texts, handles));
        }
        finally
        {
            Free(texts, handles);
        }
    }
}

/// <summary>One function of a chain article callback, with the chain's manager and handle as its first arguments.</summary>
internal readonly unsafe struct PixlChainCall
{
    private readonly void* _function;
    private readonly IntPtr _callback;

    public PixlChainCall(void* function, IntPtr callback)
    {
        _function = function;
        _callback = callback;
    }

    public void Call(PixlChainStream stream, IntPtr image)
    {
        if (_function != null)
        {
            ((delegate*<void*, PIXL_UChainManager*, PIXL_UChainHandle*, PIXL_UChainArticle*, void>)_function)((void*)_callback, (PIXL_UChainManager*)stream.Manager, (PIXL_UChainHandle*)stream.ChainHandle, (PIXL_UChainArticle*)image);
        }
    }

    public void Call(PixlChainStream stream, int position)
    {
        if (_function != null)
        {
            ((delegate*<void*, PIXL_UChainManager*, PIXL_UChainHandle*, int, void>)_function)((void*)_callback, (PIXL_UChainManager*)stream.Manager, (PIXL_UChainHandle*)stream.ChainHandle, position);
        }
    }

    public void Call(PixlChainStream stream, int position, sbyte* link)
    {
        if (_function != null)
        {
            ((delegate*<void*, PIXL_UChainManager*, PIXL_UChainHandle*, int, sbyte*, void>)_function)((void*)_callback, (PIXL_UChainManager*)stream.Manager, (PIXL_UChainHandle*)stream.ChainHandle, position, link);
        }
    }

    public void Call(PixlChainStream stream, PIXL_UChainError code, sbyte* text)
    {
        if (_function != null)
        {
            ((delegate*<void*, PIXL_UChainManager*, PIXL_UChainHandle*, PIXL_UChainError, sbyte*, void>)_function)((void*)_callback, (PIXL_UChainManager*)stream.Manager, (PIXL_UChainHandle*)stream.ChainHandle, code, text);
        }
    }

    public void Call(PixlChainStream stream, PIXL_UStatusSub* status)
    {
        if (_function != null)
        {
            ((delegate*<void*, PIXL_UChainManager*, PIXL_UChainHandle*, PIXL_UStatusSub*, int, void>)_function)((void*)_callback, (PIXL_UChainManager*)stream.Manager, (PIXL_UChainHandle*)stream.ChainHandle, status, 0);
        }
    }
}
