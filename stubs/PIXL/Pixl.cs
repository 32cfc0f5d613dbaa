// STAND-IN, not the real thing: the functions of the desktop's native PIXL real-time client that Module1 calls
// (its partial methods and the client calls of the PIXL wrappers), over the stand-in client of PixlHost.cs.
// An object Module1 constructs in its own memory holds one GCHandle to its state here.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static partial class Module1
{
    private sealed class PixlResult
    {
        public string Error;
    }

    private sealed class PixlTopic
    {
        public string Service;
        public string Symbol;
    }

    private sealed class PixlCallbackInfo
    {
        public int Kind;
        public IntPtr Callback;
    }

    private sealed class PixlCallbackManager
    {
        public readonly Dictionary<int, IntPtr> Callbacks = new Dictionary<int, IntPtr>();
    }

    private sealed class PixlRequest
    {
        public PixlTopic Topic;
        public Dictionary<int, IntPtr> Callbacks;
        public PIXL_PSOpenMode.OpenMode Mode;
        public PIXL_PSSubDataModel.DataModel DataModel;
        public bool IsQoS;
    }

    private sealed class PixlChainRequest
    {
        public PixlTopic Topic;
        public PIXL_PSOpenMode.OpenMode Mode;
        public bool IsStreaming;
        public IntPtr Callback;
    }

    /// <summary>A subscribe or chain handle: its id and the stream it has open.</summary>
    private sealed class PixlHandle
    {
        public int Id;
        public PixlStream Stream;
    }

    private sealed class PixlIterator
    {
        public List<PixlField> Fields;
        public int Index;
        public readonly List<GCHandle> Views = new List<GCHandle>();
    }

    /// <summary>A field as the iterator hands it out, with its name as native text.</summary>
    private sealed class PixlFieldView
    {
        public PixlField Field;
        public IntPtr Name;
    }

    private sealed class PixlText
    {
        public IntPtr Chars;
    }

    private static readonly object s_hookUpSync = new object();
    private static GCHandle s_hookUp;

    #region States

    private static IntPtr NewState(object state)
    {
        return GCHandle.ToIntPtr(GCHandle.Alloc(state));
    }

    private static T StateOf<T>(IntPtr state) where T : class
    {
        return state == IntPtr.Zero ? null : (T)GCHandle.FromIntPtr(state).Target;
    }

    private static unsafe T StateOf<T>(void* pointer) where T : class
    {
        return StateOf<T>((IntPtr)pointer);
    }

    private static void FreeState(ref IntPtr state)
    {
        if (state != IntPtr.Zero)
        {
            GCHandle.FromIntPtr(state).Free();
            state = IntPtr.Zero;
        }
    }

    private static unsafe string Utf8(sbyte* text)
    {
        return text == null ? null : Marshal.PtrToStringUTF8((IntPtr)text);
    }

    private static unsafe void SetResult(PIXL_Result* result, string error)
    {
        StateOf<PixlResult>(result->State).Error = error;
    }

    #endregion

    #region Client and sessions

    internal static unsafe partial PIXL_HookUp* thePIXLHookUp()
    {
        lock (s_hookUpSync)
        {
            if (!s_hookUp.IsAllocated)
            {
                s_hookUp = GCHandle.Alloc(PixlHost.Start());
            }
            return (PIXL_HookUp*)GCHandle.ToIntPtr(s_hookUp);
        }
    }

    /// <summary>Shuts the client library down for this process: its sessions are closed.</summary>
    internal static unsafe void TerminatePIXL(PIXL_HookUp* hookUp)
    {
        StateOf<PixlHost>(hookUp).CloseAllSessions();
    }

    internal static unsafe PIXL_USessionSub* OpenSessionSub(sbyte* name, sbyte* type, PIXL_SessionSubCallback* callback, PIXL_Result* result)
    {
        PixlHost host = PixlHost.Current;
        if (host == null)
        {
            SetResult(result, "PIXL is not initialized");
            return null;
        }
        PixlSession session = host.OpenSession(Utf8(name), Utf8(type), (IntPtr)callback);
        session.Pointer = NewState(session);
        return (PIXL_USessionSub*)session.Pointer;
    }

    internal static unsafe int GetSessionSubId(PIXL_USessionSub* sessionSub)
    {
        return StateOf<PixlSession>(sessionSub).Id;
    }

    /// <summary>Starts the events of an open session (it is up, and so is its service).</summary>
    internal static unsafe void DispatchSessionEvents(PIXL_USessionSub* sessionSub)
    {
        PixlSession session = StateOf<PixlSession>(sessionSub);
        session.Host.Dispatch(session);
    }

    internal static unsafe void CloseSessionSub(PIXL_USessionSub* sessionSub)
    {
        PixlSession session = StateOf<PixlSession>(sessionSub);
        session.Host.CloseSession(session);
        FreeState(ref session.Pointer);
    }

    internal static unsafe PIXL_UChainManager* OpenChainManager(PIXL_USessionSub* sessionSub, PIXL_Result* result)
    {
        PixlSession session = StateOf<PixlSession>(sessionSub);
        session.ChainManager = NewState(session);
        return (PIXL_UChainManager*)session.ChainManager;
    }

    internal static unsafe void CloseChainManager(PIXL_UChainManager* chainManager)
    {
        PixlSession session = StateOf<PixlSession>(chainManager);
        session.Host.CancelChains(session);
        FreeState(ref session.ChainManager);
    }

    #endregion

    #region Results

    internal static unsafe partial PIXL_Result* ConstructResult(PIXL_Result* result)
    {
        result->State = NewState(new PixlResult());
        return result;
    }

    internal static unsafe partial void DestroyResult(PIXL_Result* result)
    {
        FreeState(ref result->State);
    }

    internal static unsafe partial PIXL_Result* CopyResult(PIXL_Result* result, PIXL_Result* source)
    {
        var copy = new PixlResult();
        copy.Error = StateOf<PixlResult>(source->State).Error;
        result->State = NewState(copy);
        return result;
    }

    internal static unsafe partial PIXL_Result* AssignResult(PIXL_Result* result, PIXL_Result* source)
    {
        StateOf<PixlResult>(result->State).Error = StateOf<PixlResult>(source->State).Error;
        return result;
    }

    internal static unsafe partial PIXL_Result* MoveResult(PIXL_Result* result, PIXL_Result* source)
    {
        AssignResult(result, source);
        ResetResult(source);
        return result;
    }

    internal static unsafe partial void ResetResult(PIXL_Result* result)
    {
        StateOf<PixlResult>(result->State).Error = null;
    }

    internal static unsafe partial bool IsResultOk(PIXL_Result* result)
    {
        return StateOf<PixlResult>(result->State).Error == null;
    }

    /// <summary>The text of the result: a copy the caller frees with FreeNativeString.</summary>
    internal static unsafe partial sbyte* GetResultText(PIXL_Result* result)
    {
        return (sbyte*)Marshal.StringToCoTaskMemUTF8(StateOf<PixlResult>(result->State).Error ?? "OK");
    }

    internal static unsafe partial void FreeNativeString(sbyte* text)
    {
        Marshal.FreeCoTaskMem((IntPtr)text);
    }

    internal static unsafe partial void FreeNativeBuffer(sbyte* buffer)
    {
        Marshal.FreeCoTaskMem((IntPtr)buffer);
    }

    #endregion

    #region Topics, callbacks and requests

    internal static unsafe partial PIXL_UTopic* ConstructTopic(PIXL_UTopic* topic, sbyte* service, sbyte* symbol)
    {
        var state = new PixlTopic();
        state.Service = Utf8(service);
        state.Symbol = Utf8(symbol);
        topic->State = NewState(state);
        return topic;
    }

    internal static unsafe partial void DestroyTopic(PIXL_UTopic* topic)
    {
        FreeState(ref topic->State);
    }

    internal static unsafe partial PIXL_UArticleSub.NoCallback* ConstructNoCallback(PIXL_UArticleSub.NoCallback* callback)
    {
        // the article callback that takes nothing: a request with it gets no articles
        callback->State = IntPtr.Zero;
        return callback;
    }

    internal static unsafe partial PIXL_CallbackManager* ConstructCallbackManager(PIXL_CallbackManager* callbackManager, PIXL_UArticleSub.NoCallback* noCallback)
    {
        callbackManager->State = NewState(new PixlCallbackManager());
        return callbackManager;
    }

    internal static unsafe partial void DestroyCallbackManager(PIXL_CallbackManager* callbackManager)
    {
        FreeState(ref callbackManager->State);
    }

    internal static unsafe partial PIXL_CallbackInfoSub* ConstructCallbackInfo(PIXL_CallbackInfoSub* info, int kind, void* context)
    {
        var state = new PixlCallbackInfo();
        state.Kind = kind;
        state.Callback = (IntPtr)context;
        info->State = NewState(state);
        return info;
    }

    internal static unsafe partial void DestroyCallbackInfo(PIXL_CallbackInfoSub* info)
    {
        FreeState(ref info->State);
    }

    /// <summary>Registers a callback with the manager; false when the manager has one of that kind.</summary>
    internal static unsafe partial bool RegisterCallback(PIXL_CallbackManager* callbackManager, PIXL_CallbackInfoSub* info)
    {
        PixlCallbackInfo state = StateOf<PixlCallbackInfo>(info->State);
        return StateOf<PixlCallbackManager>(callbackManager->State).Callbacks.TryAdd(state.Kind, state.Callback);
    }

    internal static unsafe partial PIXL_URequestSub* ConstructRequest(PIXL_URequestSub* request, PIXL_UTopic* topic, PIXL_CallbackManager* callbackManager, PIXL_PSOpenMode.OpenMode openMode)
    {
        var state = new PixlRequest();
        state.Topic = StateOf<PixlTopic>(topic->State);
        state.Callbacks = new Dictionary<int, IntPtr>(StateOf<PixlCallbackManager>(callbackManager->State).Callbacks);
        state.Mode = openMode;
        request->State = NewState(state);
        return request;
    }

    internal static unsafe partial void DestroyRequest(PIXL_URequestSub* request)
    {
        FreeState(ref request->State);
    }

    internal static unsafe partial void SetRequestOption(PIXL_URequestSub* request, int option)
    {
        StateOf<PixlRequest>(request->State).IsQoS = option == PIXL_URequestSub.QoSOption;
    }

    internal static unsafe partial void SetRequestDataModel(PIXL_URequestSub* request, PIXL_PSSubDataModel.DataModel dataModel)
    {
        StateOf<PixlRequest>(request->State).DataModel = dataModel;
    }

    /// <summary>A field list comes as a std::set, whose nodes are laid out for 32-bit pointers: a request always takes all fields here.</summary>
    internal static unsafe partial void SetRequestFields(PIXL_URequestSub* request, std.StringSet* fields)
    {
        throw new PlatformNotSupportedException(NoStringSet);
    }

    #endregion

    #region Level 1 and QoS subscriptions

    internal static unsafe partial PIXL_SubscribeHandle* ConstructSubscribeHandle(PIXL_SubscribeHandle* handle)
    {
        var state = new PixlHandle();
        state.Id = PixlHost.Start().NextId();
        handle->State = NewState(state);
        return handle;
    }

    internal static unsafe partial void DestroySubscribeHandle(PIXL_SubscribeHandle* handle)
    {
        FreeState(ref handle->State);
    }

    internal static unsafe partial int GetSubscribeHandleId(PIXL_SubscribeHandle* handle)
    {
        return StateOf<PixlHandle>(handle->State).Id;
    }

    internal static unsafe partial bool IsSubscribeHandleValid(PIXL_SubscribeHandle* handle)
    {
        return handle->State != IntPtr.Zero;
    }

    internal static unsafe bool IsSubscribeHandleSubscribed(PIXL_SubscribeHandle* handle)
    {
        PixlStream stream = StateOf<PixlHandle>(handle->State).Stream;
        return stream != null && stream.Active;
    }

    internal static unsafe void SubscribeRequest(PIXL_USessionSub* sessionSub, PIXL_URequestSub* request, PIXL_SubscribeHandle* handle, PIXL_Result* result)
    {
        PixlSession session = StateOf<PixlSession>(sessionSub);
        PixlRequest state = StateOf<PixlRequest>(request->State);
        PixlHandle handleState = StateOf<PixlHandle>(handle->State);
        if (handleState.Stream != null && handleState.Stream.Active)
        {
            SetResult(result, "The handle is already subscribed");
            return;
        }
        var stream = new PixlRecordStream();
        stream.Session = session;
        stream.Service = state.Topic.Service;
        stream.Symbol = state.Topic.Symbol;
        stream.SubscribeHandle = (IntPtr)handle;
        stream.Callbacks = state.Callbacks;
        stream.Mode = state.Mode;
        stream.IsQoS = state.IsQoS;
        handleState.Stream = stream;
        session.Host.Open(stream);
    }

    internal static unsafe void UnsubscribeRequest(PIXL_SubscribeHandle* handle)
    {
        PixlStream stream = StateOf<PixlHandle>(handle->State).Stream;
        if (stream != null)
        {
            stream.Session.Host.Cancel(stream);
        }
    }

    internal static unsafe void PauseRequest(PIXL_SubscribeHandle* handle)
    {
        PixlStream stream = StateOf<PixlHandle>(handle->State).Stream;
        if (stream != null)
        {
            stream.Session.Host.Pause(stream);
        }
    }

    internal static unsafe void ResumeRequest(PIXL_SubscribeHandle* handle)
    {
        PixlStream stream = StateOf<PixlHandle>(handle->State).Stream;
        if (stream != null)
        {
            stream.Session.Host.Resume(stream);
        }
    }

    #endregion

    #region Chains

    internal static unsafe partial PIXL_UChainHandle* ConstructChainHandle(PIXL_UChainHandle* handle)
    {
        var state = new PixlHandle();
        state.Id = PixlHost.Start().NextId();
        handle->State = NewState(state);
        return handle;
    }

    internal static unsafe partial void DestroyChainHandle(PIXL_UChainHandle* handle)
    {
        FreeState(ref handle->State);
    }

    internal static unsafe partial int GetChainHandleId(PIXL_UChainHandle* handle)
    {
        return StateOf<PixlHandle>(handle->State).Id;
    }

    /// <summary>A chain mode: whether the chain streams its changes after it completes.</summary>
    internal static unsafe partial PIXL_UChainMode* ConstructChainMode(PIXL_UChainMode* chainMode, bool flag)
    {
        chainMode->State = NewState(flag);
        return chainMode;
    }

    internal static unsafe partial void DestroyChainMode(PIXL_UChainMode* chainMode)
    {
        FreeState(ref chainMode->State);
    }

    internal static unsafe partial PIXL_UChainRequest* ConstructChainRequest(PIXL_UChainRequest* request, PIXL_UTopic* topic, PIXL_PSOpenMode.OpenMode openMode, PIXL_UChainMode* chainMode, PIXL_UChainArticleCallback* callback)
    {
        var state = new PixlChainRequest();
        state.Topic = StateOf<PixlTopic>(topic->State);
        state.Mode = openMode;
        state.IsStreaming = (bool)GCHandle.FromIntPtr(chainMode->State).Target;
        state.Callback = (IntPtr)callback;
        request->State = NewState(state);
        return request;
    }

    internal static unsafe partial void DestroyChainRequest(PIXL_UChainRequest* request)
    {
        FreeState(ref request->State);
    }

    internal static unsafe void SubscribeChain(PIXL_UChainManager* chainManager, PIXL_UChainRequest* request, PIXL_UChainHandle* handle, PIXL_Result* result)
    {
        PixlSession session = StateOf<PixlSession>(chainManager);
        PixlChainRequest state = StateOf<PixlChainRequest>(request->State);
        var stream = new PixlChainStream();
        stream.Session = session;
        stream.Service = state.Topic.Service;
        stream.Symbol = state.Topic.Symbol;
        stream.Manager = (IntPtr)chainManager;
        stream.ChainHandle = (IntPtr)handle;
        stream.ArticleCallback = state.Callback;
        stream.IsStreaming = state.IsStreaming && state.Mode != PIXL_PSOpenMode.OpenMode.ImageOnly;
        StateOf<PixlHandle>(handle->State).Stream = stream;
        session.Host.Open(stream);
    }

    internal static unsafe void UnsubscribeChain(PIXL_UChainHandle* handle)
    {
        PixlStream stream = StateOf<PixlHandle>(handle->State).Stream;
        if (stream != null)
        {
            stream.Session.Host.Cancel(stream);
        }
    }

    #endregion

    #region Callback objects

    // The constructors of the callback bases: an object of a base class has no callbacks of its own.
    internal static unsafe partial PIXL_URecSubCallback* ConstructRecSubCallback(PIXL_URecSubCallback* callback)
    {
        RemoveVirtualTable(callback);
        return callback;
    }

    internal static unsafe partial void DestroyRecSubCallback(PIXL_URecSubCallback* callback)
    {
        RemoveVirtualTable(callback);
    }

    internal static unsafe partial PIXL_UStatusSubCallback* ConstructStatusSubCallback(PIXL_UStatusSubCallback* callback)
    {
        RemoveVirtualTable(callback);
        return callback;
    }

    internal static unsafe partial PIXL_UQoSSubCallback* ConstructQoSSubCallback(PIXL_UQoSSubCallback* callback)
    {
        RemoveVirtualTable(callback);
        return callback;
    }

    internal static unsafe partial PIXL_SessionSubCallback* ConstructSessionSubCallback(PIXL_SessionSubCallback* callback)
    {
        RemoveVirtualTable(callback);
        return callback;
    }

    internal static unsafe partial PIXL_UPermSubCallback* ConstructPermSubCallback(PIXL_UPermSubCallback* callback)
    {
        RemoveVirtualTable(callback);
        return callback;
    }

    internal static unsafe partial PIXL_UChainArticleCallback* ConstructChainArticleCallback(PIXL_UChainArticleCallback* callback)
    {
        RemoveVirtualTable(callback);
        return callback;
    }

    #endregion

    #region Records, statuses and QoS

    internal static unsafe partial PIXL_URecSubIterator* ConstructRecSubIterator(PIXL_URecSubIterator* iterator, PIXL_URecSub* recSub)
    {
        var state = new PixlIterator();
        state.Fields = StateOf<List<PixlField>>(recSub);
        iterator->State = NewState(state);
        return iterator;
    }

    internal static unsafe partial void DestroyRecSubIterator(PIXL_URecSubIterator* iterator)
    {
        PixlIterator state = StateOf<PixlIterator>(iterator->State);
        foreach (GCHandle view in state.Views)
        {
            Marshal.FreeCoTaskMem(((PixlFieldView)view.Target).Name);
            view.Free();
        }
        FreeState(ref iterator->State);
    }

    internal static unsafe partial bool IsIteratorAtEnd(PIXL_URecSubIterator* iterator)
    {
        PixlIterator state = StateOf<PixlIterator>(iterator->State);
        return state.Index >= state.Fields.Count;
    }

    internal static unsafe partial bool MoveIteratorNext(PIXL_URecSubIterator* iterator)
    {
        PixlIterator state = StateOf<PixlIterator>(iterator->State);
        state.Index++;
        return state.Index < state.Fields.Count;
    }

    /// <summary>The description of the field at the iterator; it lives as long as the iterator.</summary>
    internal static unsafe partial PIXL_FieldDesc* GetFieldDesc(PIXL_URecSubIterator* iterator)
    {
        PixlIterator state = StateOf<PixlIterator>(iterator->State);
        var view = new PixlFieldView();
        view.Field = state.Fields[state.Index];
        view.Name = Marshal.StringToCoTaskMemUTF8(view.Field.Name);
        GCHandle handle = GCHandle.Alloc(view);
        state.Views.Add(handle);
        return (PIXL_FieldDesc*)GCHandle.ToIntPtr(handle);
    }

    /// <summary>The value of the field at the iterator; false when it is not available.</summary>
    internal static unsafe partial bool GetNextValue(PIXL_URecSubIterator* iterator, PIXL_Value** value)
    {
        PIXL_FieldDesc* description = GetFieldDesc(iterator);
        *value = (PIXL_Value*)description;
        return StateOf<PixlFieldView>(description).Field.Value != null;
    }

    internal static unsafe sbyte* GetFieldName(PIXL_FieldDesc* description)
    {
        return (sbyte*)StateOf<PixlFieldView>(description).Name;
    }

    internal static unsafe PIXL_FieldDesc.FieldType GetFieldType(PIXL_FieldDesc* description)
    {
        return StateOf<PixlFieldView>(description).Field.Type;
    }

    internal static unsafe double GetRealValue(PIXL_Value* value)
    {
        return (double)StateOf<PixlFieldView>(value).Field.Value;
    }

    internal static unsafe long GetIntegerValue(PIXL_Value* value)
    {
        return Convert.ToInt64(StateOf<PixlFieldView>(value).Field.Value);
    }

    /// <summary>The value as a UTC date/time in ticks.</summary>
    internal static unsafe long GetDateTimeValue(PIXL_Value* value)
    {
        return ((DateTime)StateOf<PixlFieldView>(value).Field.Value).Ticks;
    }

    internal static unsafe void GetStringValue(PIXL_Value* value, PIXL_String* text)
    {
        PixlText state = StateOf<PixlText>(text->State);
        Marshal.FreeCoTaskMem(state.Chars);
        state.Chars = Marshal.StringToCoTaskMemUTF8(Convert.ToString(StateOf<PixlFieldView>(value).Field.Value, System.Globalization.CultureInfo.InvariantCulture));
    }

    internal static unsafe partial PIXL_String* ConstructPixlString(PIXL_String* text)
    {
        text->State = NewState(new PixlText());
        return text;
    }

    internal static unsafe partial sbyte* GetStringChars(PIXL_String* text)
    {
        return (sbyte*)StateOf<PixlText>(text->State).Chars;
    }

    internal static unsafe partial void DestroyPixlString(PIXL_String* text)
    {
        Marshal.FreeCoTaskMem(StateOf<PixlText>(text->State).Chars);
        FreeState(ref text->State);
    }

    internal static unsafe PIXL_UStatusSubState.State GetStatusState(PIXL_UStatusSub* status)
    {
        return StateOf<PixlStatus>(status).State;
    }

    internal static unsafe PIXL_UStatusSubState.Code GetStatusCode(PIXL_UStatusSub* status)
    {
        return StateOf<PixlStatus>(status).Code;
    }

    internal static unsafe sbyte* GetStatusText(PIXL_UStatusSub* status)
    {
        return (sbyte*)StateOf<PixlStatus>(status).Text;
    }

    internal static unsafe sbyte* GetQoSName(PIXL_UQoSSub* qos)
    {
        return (sbyte*)StateOf<PixlQoS>(qos).Name;
    }

    /// <summary>The delay of the item's data in seconds; 0 when it is real time.</summary>
    internal static unsafe int GetQoSDelay(PIXL_UQoSSub* qos)
    {
        return StateOf<PixlQoS>(qos).Delay;
    }

    #endregion

    #region No caller

    // Interfaces of the client no wrapper queries (they are reached through thePIXLHookUp), and counters no code reads.
    internal static unsafe partial PIXL_Result* PIXL_DoInitInterface(PIXL_Result* p0, PIXL_URecSubInterface* p1)
    {
        throw new NotSupportedException("No wrapper initializes PIXL interfaces.");
    }

    internal static unsafe partial PIXL_UInterface* PIXL_DoQueryInterface(PIXL_ProtocolHandle* p0, type_info* p1, PIXL_Result* p2)
    {
        throw new NotSupportedException("No wrapper queries PIXL interfaces.");
    }

    internal static partial int GetNativeCounterA()
    {
        throw new NotSupportedException("No caller reads this counter.");
    }

    internal static partial int GetNativeCounterB()
    {
        throw new NotSupportedException("No caller reads this counter.");
    }

    #endregion
}
