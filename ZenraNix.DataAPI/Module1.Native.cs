// The native half of the mixed-mode PIXL assembly, written in C#: the C++ classes and functions of the PIXL wrappers
// that Module1's other functions call. The PIXL client and the MSVC runtime they call
// are the desktop's (stand-ins in stubs/PIXL and stubs/MSVC). Pointers are 64-bit: Module1.@new allocates twice the
// size the 32-bit code asks for, so a GCHandle fits where the 32-bit code kept a gcroot.
using System;
using System.Runtime.InteropServices;
using msclr.interop;
using ZenraNix.DataAPI;
using ZenraNix.DataAPI.XenithServices.Native.Pixl;

/// <summary>The callbacks of a level 1 subscription: article +0, permission +4, record +8, status +12, QoS +16; the owner (a weak reference) at +20.</summary>
internal struct SubscriptionHandler { }

/// <summary>The callbacks of a QoS subscription: article +0, status +4, QoS +8; the owner at +12.</summary>
internal struct QoSSubscriptionHandler { }

/// <summary>The callback of a chain subscription: chain article +0; the owner at +4.</summary>
internal struct ChainSubscriptionHandler { }

/// <summary>The callback of a session: session +0; the owner at +4.</summary>
internal struct SessionHandler { }

/// <summary>A connected session: the PIXL session +0, its id +8, its chain manager +12.</summary>
internal struct SessionData { }

/// <summary>A gcroot: a GCHandle at +0.</summary>
internal struct WeakReferenceRoot { }

/// <summary>A gcroot of a string: a GCHandle at +0.</summary>
internal struct StringRoot { }

// The deleters, releasers and accessors of the PIXL interfaces (an interface pointer, then a result at +4), and the
// callback infos of enumerations, statuses and session infos (PIXL callback infos).
internal struct SessionInterfaceDeleter { }
internal struct ChainManagerInterfaceDeleter { }
internal struct SessionInterfaceReleaser { }
internal struct SessionInterfaceAccessor { }
internal struct ChainManagerInterfaceDestroyer { }
internal struct EnumDataCallbackHandler { }
internal struct EnumErrorCallbackHandler { }
internal struct SubscriptionStatusCallbackHandler { }
internal struct SessionInfoCallbackHandler { }

internal static partial class Module1
{
    #region Handlers

    // The virtual tables of the handlers' callback objects, in the slot order of the PIXL callback bases (stubs/PIXL/PixlTypes.cs).
    private static readonly unsafe void** s_subscriptionRecordTable = MakeVirtualTable(
        (IntPtr)(void*)(delegate*<SubscriptionHandler*, PIXL_USessionSub*, PIXL_SubscribeHandle*, PIXL_URecSub*, void>)&OnSubscriptionImageThunk,
        (IntPtr)(void*)(delegate*<SubscriptionHandler*, PIXL_USessionSub*, PIXL_SubscribeHandle*, PIXL_URecSub*, PIXL_URecSubDelta*, void>)&OnSubscriptionUpdateThunk);
    private static readonly unsafe void** s_subscriptionStatusTable = MakeVirtualTable(
        (IntPtr)(void*)(delegate*<SubscriptionHandler*, PIXL_USessionSub*, PIXL_SubscribeHandle*, PIXL_UStatusSub*, bool, void>)&OnSubscriptionStatusThunk);
    private static readonly unsafe void** s_qosStatusTable = MakeVirtualTable(
        (IntPtr)(void*)(delegate*<QoSSubscriptionHandler*, PIXL_USessionSub*, PIXL_SubscribeHandle*, PIXL_UStatusSub*, bool, void>)&OnQoSStatusThunk);
    private static readonly unsafe void** s_qosTable = MakeVirtualTable(
        (IntPtr)(void*)(delegate*<QoSSubscriptionHandler*, PIXL_USessionSub*, PIXL_SubscribeHandle*, PIXL_UQoSSub*, void>)&OnQoSThunk);
    private static readonly unsafe void** s_chainTable = MakeVirtualTable(
        (IntPtr)(void*)(delegate*<ChainSubscriptionHandler*, PIXL_UChainManager*, PIXL_UChainHandle*, PIXL_UChainArticle*, void>)&OnChainCompleteNative,
        (IntPtr)(void*)(delegate*<ChainSubscriptionHandler*, PIXL_UChainManager*, PIXL_UChainHandle*, int, sbyte*, void>)&OnChainAddNative,
        (IntPtr)(void*)(delegate*<ChainSubscriptionHandler*, PIXL_UChainManager*, PIXL_UChainHandle*, int, sbyte*, void>)&OnChainChangeNative,
        (IntPtr)(void*)(delegate*<ChainSubscriptionHandler*, PIXL_UChainManager*, PIXL_UChainHandle*, int, void>)&OnChainRemoveNative,
        (IntPtr)(void*)(delegate*<ChainSubscriptionHandler*, PIXL_UChainManager*, PIXL_UChainHandle*, PIXL_UChainError, sbyte*, void>)&OnChainErrorNative,
        (IntPtr)(void*)(delegate*<ChainSubscriptionHandler*, PIXL_UChainManager*, PIXL_UChainHandle*, PIXL_UStatusSub*, int, void>)&OnChainStatusNative);
    private static readonly unsafe void** s_sessionTable = MakeVirtualTable(
        (IntPtr)(void*)(delegate*<SessionHandler*, PIXL_USessionSub*, int, sbyte*, sbyte*, void>)&OnSessionInfoNative,
        (IntPtr)(void*)(delegate*<SessionHandler*, PIXL_USessionSub*, PIXL_ServiceDesc.ServiceState, sbyte*, void>)&OnServiceInfoNative);

    private static unsafe void SetOwner(void* root, object owner)
    {
        AllocGcHandle((WeakReferenceRoot*)root);
        SetGcHandleTarget((WeakReferenceRoot*)root, new WeakReference(owner));
    }

    internal static unsafe SubscriptionHandler* ConstructSubscriptionHandler(SubscriptionHandler* handler, Subscription owner)
    {
        ConstructRecSubCallback((PIXL_URecSubCallback*)((byte*)handler + 8));
        SetVirtualTable((byte*)handler + 8, s_subscriptionRecordTable);
        ConstructStatusSubCallback((PIXL_UStatusSubCallback*)((byte*)handler + 12));
        SetVirtualTable((byte*)handler + 12, s_subscriptionStatusTable);
        SetOwner((byte*)handler + 20, owner);
        return handler;
    }

    internal static unsafe void DestroySubscriptionHandler(SubscriptionHandler* handler)
    {
        DestroyRecSubCallback((PIXL_URecSubCallback*)((byte*)handler + 8));
        RemoveVirtualTable((byte*)handler + 12);
        FreeGcHandle((WeakReferenceRoot*)((byte*)handler + 20));
    }

    internal static unsafe QoSSubscriptionHandler* ConstructQoSSubscriptionHandler(QoSSubscriptionHandler* handler, QoSSubscription owner)
    {
        ConstructStatusSubCallback((PIXL_UStatusSubCallback*)((byte*)handler + 4));
        SetVirtualTable((byte*)handler + 4, s_qosStatusTable);
        ConstructQoSSubCallback((PIXL_UQoSSubCallback*)((byte*)handler + 8));
        SetVirtualTable((byte*)handler + 8, s_qosTable);
        SetOwner((byte*)handler + 12, owner);
        return handler;
    }

    internal static unsafe void DestroyQoSSubscriptionHandler(QoSSubscriptionHandler* handler)
    {
        RemoveVirtualTable((byte*)handler + 4);
        RemoveVirtualTable((byte*)handler + 8);
        FreeGcHandle((WeakReferenceRoot*)((byte*)handler + 12));
    }

    internal static unsafe ChainSubscriptionHandler* ConstructChainSubscriptionHandler(ChainSubscriptionHandler* handler, ChainSubscription owner)
    {
        ConstructChainArticleCallback((PIXL_UChainArticleCallback*)handler);
        SetVirtualTable(handler, s_chainTable);
        SetOwner((byte*)handler + 4, owner);
        return handler;
    }

    internal static unsafe void DestroyChainSubscriptionHandler(ChainSubscriptionHandler* handler)
    {
        RemoveVirtualTable(handler);
        FreeGcHandle((WeakReferenceRoot*)((byte*)handler + 4));
    }

    internal static unsafe SessionHandler* ConstructSessionHandler(SessionHandler* handler, Session owner)
    {
        ConstructSessionSubCallback((PIXL_SessionSubCallback*)handler);
        SetVirtualTable(handler, s_sessionTable);
        SetOwner((byte*)handler + 4, owner);
        return handler;
    }

    internal static unsafe void DestroySessionHandler(SessionHandler* handler)
    {
        RemoveVirtualTable(handler);
        FreeGcHandle((WeakReferenceRoot*)((byte*)handler + 4));
    }

    #endregion

    #region Callbacks

    internal static unsafe void OnServiceInfoNative(SessionHandler* handler, PIXL_USessionSub* sessionSub, PIXL_ServiceDesc.ServiceState serviceState, sbyte* serviceName)
    {
        if (GetSession(handler) is Session session)
        {
            PIXL.ServiceInfoEventArgs e = MakeServiceInfoArgs(serviceState, serviceName);
            session.m_serviceInfoEvent?.Invoke(session, e);
        }
    }

    internal static unsafe void OnQoSNative(QoSSubscriptionHandler* handler, PIXL_SubscribeHandle* subscribeHandle, PIXL_UQoSSub* qosSub)
    {
        if (GetQoSSubscription(handler) is QoSSubscription qosSubscription)
        {
            sbyte* name = GetQoSName(qosSub);
            PIXL.QoSDataEventArgs e = new PIXL.QoSDataEventArgs(GetSubscribeHandleId(subscribeHandle), new PIXL.QoS(ConvertToManagedString(name, GetCharsLength(name)), GetQoSDelay(qosSub)));
            qosSubscription.m_subscriptionDataEvent?.Invoke(qosSubscription, e);
        }
    }

    internal static unsafe void OnQoSThunk(QoSSubscriptionHandler* handler, PIXL_USessionSub* sessionSub, PIXL_SubscribeHandle* subscribeHandle, PIXL_UQoSSub* qosSub)
    {
        OnQoSNative((QoSSubscriptionHandler*)((byte*)handler - 8), subscribeHandle, qosSub);
    }

    #endregion

    #region Conversions

    internal static unsafe PIXL.SubscriptionStatusEventArgs MakeSubscriptionStatusArgs(int id, PIXL_UStatusSub* statusSub)
    {
        PIXL.SubscriptionStatus status = default;
        switch (GetStatusState(statusSub))
        {
            case PIXL_UStatusSubState.State.Pending:
                status = PIXL.SubscriptionStatus.Pending;
                break;
            case PIXL_UStatusSubState.State.Ok:
                status = PIXL.SubscriptionStatus.Ok;
                break;
            case PIXL_UStatusSubState.State.Stale:
                status = PIXL.SubscriptionStatus.Stale;
                break;
            case PIXL_UStatusSubState.State.Closed:
                status = PIXL.SubscriptionStatus.Closed;
                break;
            case PIXL_UStatusSubState.State.Info:
                status = PIXL.SubscriptionStatus.Info;
                break;
        }
        PIXL.SubscriptionStatusInfo statusInfo = default;
        switch (GetStatusCode(statusSub))
        {
            case PIXL_UStatusSubState.Code.Preempted:
                statusInfo = PIXL.SubscriptionStatusInfo.Preempted;
                break;
            case PIXL_UStatusSubState.Code.BadLine:
                statusInfo = PIXL.SubscriptionStatusInfo.BadLine;
                break;
            case PIXL_UStatusSubState.Code.BadName:
                statusInfo = PIXL.SubscriptionStatusInfo.BadName;
                break;
            case PIXL_UStatusSubState.Code.NoResource:
                statusInfo = PIXL.SubscriptionStatusInfo.NoResource;
                break;
            case PIXL_UStatusSubState.Code.NoPermission:
                statusInfo = PIXL.SubscriptionStatusInfo.NoPermission;
                break;
        }
        sbyte* text = GetStatusText(statusSub);
        return new PIXL.SubscriptionStatusEventArgs(id, status, statusInfo, text == null ? null : ConvertToManagedString(text, GetCharsLength(text)));
    }

    /// <summary>The fields of a record (all of them in an image, the changed ones in an update) as quote items.</summary>
    internal static unsafe IQuoteItemDictionary ToQuoteItemDictionary(PIXL_URecSub* recSub)
    {
        QuoteItemDictionary quoteItems = new QuoteItemDictionary();
        PIXL_URecSubIterator iterator;
        ConstructRecSubIterator(&iterator, recSub);
        try
        {
            while (!IsIteratorAtEnd(&iterator))
            {
                PIXL_FieldDesc* fieldDesc = GetFieldDesc(&iterator);
                sbyte* name = GetFieldName(fieldDesc);
                string field = ConvertToManagedString(name, GetCharsLength(name));
                PIXL_Value* value;
                bool isAvailable = GetNextValue(&iterator, &value);
                quoteItems[field] = ToQuoteItem(field, GetFieldType(fieldDesc), isAvailable ? value : null);
                MoveIteratorNext(&iterator);
            }
        }
        finally
        {
            DestroyRecSubIterator(&iterator);
        }
        return quoteItems;
    }

    /// <summary>A quote item of the field's type; its N/A value when the field has no value.</summary>
    private static unsafe IQuoteItem ToQuoteItem(string field, PIXL_FieldDesc.FieldType type, PIXL_Value* value)
    {
        switch (type)
        {
            case PIXL_FieldDesc.FieldType.Integer:
                return new QuoteItemLong(field, value == null ? NAValues.Instance.Int64 : GetIntegerValue(value));
            case PIXL_FieldDesc.FieldType.DateTime:
                return new QuoteItemDateTime(field, value == null ? NAValues.Instance.DateTime : new DateTime(GetDateTimeValue(value), DateTimeKind.Utc));
            case PIXL_FieldDesc.FieldType.String:
                if (value == null)
                {
                    return new QuoteItemString(field, NAValues.Instance.String);
                }
                PIXL_String text;
                ConstructPixlString(&text);
                try
                {
                    GetStringValue(value, &text);
                    sbyte* chars = GetStringChars(&text);
                    return new QuoteItemString(field, ConvertToManagedString(chars, GetCharsLength(chars)));
                }
                finally
                {
                    DestroyPixlString(&text);
                }
            default:
                return new QuoteItemDouble(field, value == null ? NAValues.Instance.Double : GetRealValue(value));
        }
    }

    #endregion

    #region Requests

    /// <summary>
    /// Subscribes an item of a service on a handle; the handler's two callback objects take the callbacks of their kinds.
    /// </summary>
    internal static unsafe void SubscribeItem(PIXL_USessionSub* sessionSub, PIXL_SubscribeHandle* handle, string service, string symbol, PIXL_PSOpenMode.OpenMode openMode, PIXL_PSSubDataModel.DataModel dataModel, bool isQoS, int firstKind, void* firstCallback, int secondKind, void* secondCallback)
    {
        using (marshal_context context = new marshal_context())
        {
            PIXL_UTopic topic;
            ConstructTopic(&topic, context.MarshalString(ref service), context.MarshalString(ref symbol));
            PIXL_UArticleSub.NoCallback noCallback;
            ConstructNoCallback(&noCallback);
            PIXL_CallbackManager callbackManager;
            ConstructCallbackManager(&callbackManager, &noCallback);
            PIXL_CallbackInfoSub firstInfo;
            ConstructCallbackInfo(&firstInfo, firstKind, firstCallback);
            RegisterCallback(&callbackManager, &firstInfo);
            PIXL_CallbackInfoSub secondInfo;
            ConstructCallbackInfo(&secondInfo, secondKind, secondCallback);
            RegisterCallback(&callbackManager, &secondInfo);
            PIXL_URequestSub request;
            ConstructRequest(&request, &topic, &callbackManager, openMode);
            SetRequestDataModel(&request, dataModel);
            if (isQoS)
            {
                SetRequestOption(&request, PIXL_URequestSub.QoSOption);
            }
            PIXL_Result result;
            ConstructResult(&result);
            try
            {
                SubscribeRequest(sessionSub, &request, handle, &result);
                if (!IsResultOk(&result))
                {
                    throw new InvalidOperationException(GetResultMessage(&result));
                }
            }
            finally
            {
                DestroyResult(&result);
                DestroyRequest(&request);
                DestroyCallbackInfo(&secondInfo);
                DestroyCallbackInfo(&firstInfo);
                DestroyCallbackManager(&callbackManager);
                DestroyTopic(&topic);
            }
        }
    }

    internal static unsafe string GetResultMessage(PIXL_Result* result)
    {
        sbyte* text = GetResultText(result);
        try
        {
            return ConvertToManagedString(text, GetCharsLength(text));
        }
        finally
        {
            FreeNativeString(text);
        }
    }

    #endregion
}
