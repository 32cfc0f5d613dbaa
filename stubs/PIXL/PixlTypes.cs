// STAND-IN, not the real thing: the types of the desktop's native PIXL real-time client that Module1 uses.
// Objects that Module1 constructs in its own memory (topics, requests, handles, results, iterators, strings) hold one
// GCHandle to the stand-in's state; objects the client hands out (sessions, chain managers, records, statuses, QoS,
// field descriptions, values) are GCHandles themselves. Module1 never reads inside either kind.
using System;
using System.Runtime.InteropServices;

/// <summary>The result of a call: OK, or the text of the error.</summary>
internal struct PIXL_Result { internal IntPtr State; }

/// <summary>The item of a service: "service" and "symbol".</summary>
internal struct PIXL_UTopic { internal IntPtr State; }

/// <summary>A request: its topic, callbacks, open mode, data model and options.</summary>
internal struct PIXL_URequestSub
{
    /// <summary>Option of <see cref="Module1.SetRequestOption"/>: the request is for the QoS of the item, not its record.</summary>
    internal const int QoSOption = 1;

    internal IntPtr State;
}

/// <summary>The callbacks of a request, each registered with the kind of callback it takes.</summary>
internal struct PIXL_CallbackManager { internal IntPtr State; }

/// <summary>One callback of a request: the kind of callback and the callback object.</summary>
internal struct PIXL_CallbackInfoSub
{
    internal const int Article = 0;
    internal const int Permission = 1;
    internal const int Record = 2;
    internal const int Status = 3;
    internal const int QoS = 4;

    internal IntPtr State;
}

internal struct PIXL_UArticleSub
{
    /// <summary>The article callback of a request that takes no articles.</summary>
    internal struct NoCallback { internal IntPtr State; }
}

/// <summary>The handle of a level 1 or QoS subscription: its id and whether it is subscribed.</summary>
internal struct PIXL_SubscribeHandle { internal IntPtr State; }

/// <summary>The handle of a chain subscription.</summary>
internal struct PIXL_UChainHandle { internal IntPtr State; }

/// <summary>A chain request: its topic, open mode, chain mode and article callback.</summary>
internal struct PIXL_UChainRequest { internal IntPtr State; }

/// <summary>Whether the chain streams its changes.</summary>
internal struct PIXL_UChainMode { internal IntPtr State; }

/// <summary>The iterator over the fields of a record.</summary>
internal struct PIXL_URecSubIterator { internal IntPtr State; }

/// <summary>A string of the client.</summary>
internal struct PIXL_String { internal IntPtr State; }

// Callback objects: the bases the handlers of the PIXL wrappers derive from; their virtual functions are set with Module1.SetVirtualTable.
internal struct PIXL_URecSubCallback { }
internal struct PIXL_UStatusSubCallback { }
internal struct PIXL_UQoSSubCallback { }
internal struct PIXL_SessionSubCallback { }
internal struct PIXL_UPermSubCallback { }
internal struct PIXL_UChainArticleCallback { }

// Objects the client hands out.
internal struct PIXL_USessionSub { }
internal struct PIXL_UChainManager { }
internal struct PIXL_URecSub { }
internal struct PIXL_URecSubDelta { }
internal struct PIXL_UStatusSub { }
internal struct PIXL_UQoSSub { }
internal struct PIXL_UChainArticle { }
internal struct PIXL_UPermSub { }
internal struct PIXL_Value { }

/// <summary>The description of a field: its name and type.</summary>
internal struct PIXL_FieldDesc
{
    internal enum FieldType
    {
        Real,
        Integer,
        String,
        DateTime
    }
}

/// <summary>The state of a stream, and the reason of a non-OK state.</summary>
internal struct PIXL_UStatusSubState
{
    internal enum State
    {
        Pending,
        Ok,
        Stale,
        Closed,
        Info
    }

    internal enum Code
    {
        None,
        Preempted,
        BadLine,
        BadName,
        NoResource,
        NoPermission
    }
}

// The interfaces of the client library.
internal struct PIXL_HookUp { }
internal struct PIXL_ProtocolHandle { }
internal struct PIXL_UInterface { }
internal struct PIXL_URecSubInterface { }
internal struct PIXL_USessionSubInterface { }
internal struct PIXL_UChainManagerInterface { }
internal struct PIXL_InterfaceAccessor { }

internal enum PIXL_UChainError
{
    NoErrorOccurred,
    BadCode,
    InvalidSymbolTopic,
    Unauthorized,
    NotInDatamodel,
    ChangeNotInList,
    InvalidLocation,
    InvalidLink,
    CancelledByClient,
    LocationEmpty,
    LimitExceeded,
    Unknown,
    RequestsQueueTimeout,
    DatamodelOff,
    DatafeedOff
}

internal struct PIXL_PSOpenMode
{
    internal enum OpenMode
    {
        ImageUpdatesAndRefresh,
        Refresh,
        ImageAndProperScheduledUpdates,
        ImageOnly,
        ImageAndUpdates,
        ImageAndScheduledUpdates
    }
}

internal struct PIXL_PSSubDataModel
{
    internal enum DataModel
    {
        Combined,
        CalleriaOnly,
        CollageOnly,
        TasseOnly
    }
}

internal struct PIXL_ServiceDesc
{
    internal enum ServiceState
    {
        Down,
        Up,
        Reconnecting
    }
}
