/*
 * Bridges a native subscription library (topics, requests, chains, sessions, QoS) to managed
 * events, and carries the runtime glue the mixed module needs to load and unload. Each native
 * callback arrives with a pointer into a native handler object, from which a fixed offset leads to
 * a GCHandle that holds a WeakReference. Only when the managed subscription or session behind it
 * is still alive is an event-args object built and raised. Alongside sit byte-offset helpers for a
 * native string with an inline small buffer, a node-based string tree, error_code records, and
 * ANSI-to-wide conversion. The #define keeps the conditional Debug.WriteLine calls compiled in.
 */
#define DEBUG
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ZenraNix.DataAPI;
using ZenraNix.DataAPI.XenithServices.Native.Pixl;
using ZenraNix.DataAPI.XenithServices.PixlProvider;
using ZenraNix.DataAPI.XenithServices.TSI6Provider;
using DllImportAttribute = ZenraNix.DataAPI.XenithServices.Native.LinkedImportAttribute;
using MethodImplAttribute = ZenraNix.DataAPI.XenithServices.Native.LinkedImplAttribute;

internal static partial class Module1
{
    /// <summary>
    /// OnAppDomainUnload sets this from 0 to 1 with Interlocked.Exchange, so only the first unload
    /// event runs the exit callbacks; ResetExitState puts it back to 0. FixedAddressValueType keeps
    /// each of these statics at one stable address, so native code can hold a pointer to it.
    /// </summary>
    [FixedAddressValueType]
    internal static int ShutdownStarted;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State LockState;

    [FixedAddressValueType]
    internal static bool IsRegistered;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State RegisterState;

    /// <summary>
    /// OnAppDomainUnload does nothing while this count is zero, even if ShutdownStarted is still 0;
    /// ResetUnloadEventCount clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int UnloadEventCount;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State LoadState;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State InitState;

    /// <summary>
    /// Counts slots, not bytes: _initatexit_app_domain sets 32 for its 128-byte block, matching the
    /// 4-byte entries that _atexit_helper assumes when it shifts the byte span right by 2.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Begin and end of the per-domain exit list are kept only in EncodePointer form, so any reader
    /// must pass them through DecodePointer before indexing, as _atexit_helper does. Equal begin
    /// and end mean an empty list.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value. GetManagedValue turns a non-null value back into a GCHandle and returns
    /// it boxed, or returns null. SetManagedValue clears this slot before calling
    /// StoreManagedValue.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* ManagedValueHandle;

    /// <summary>
    /// Nesting count for EnterInitScope and ExitInitScope. The lock object is created when a scope
    /// opens with none present, and it is released when the count drops back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int InitDepth;

    /// <summary>
    /// Used as a pair with EncodePointer by _atexit_helper and the _initatexit methods: list
    /// pointers are stored encoded and decoded just before use. DllImport in this file resolves to
    /// the aliased LinkedImportAttribute, not the runtime's own attribute.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static unsafe partial void* DecodePointer(void* Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public static unsafe partial void* EncodePointer(void* Ptr);

    /// <summary>
    /// Raw allocator behind InitStringBuffer and InitCharBuffer; in this file its blocks are
    /// released with FreeRaw, not with delete.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void* AllocateRaw(uint size);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void FreeRaw(void* block);

    /// <summary>
    /// Win32-shaped signature. A null destination with length 0 returns only the needed wide-char
    /// count, which GetWideLength uses; ConvertToWide passes a real buffer and its size.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial int MultiByteToWideChar(uint codePage, uint flags, sbyte* source, int sourceLength, char* destination, int destinationLength);

    /// <summary>
    /// ThisCall passes the first pointer as the native object the member runs on. The Construct*
    /// imports take storage supplied by the caller. In this file, their Destroy* partners are
    /// combined with delete only inside the Release* wrappers, and only when flag bit 0 is set.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_UChainArticleCallback* ConstructChainArticleCallback(PIXL_UChainArticleCallback* callback);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial int GetChainHandleId(PIXL_UChainHandle* handle);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial int GetNativeCounterA();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial int GetNativeCounterB();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_CallbackInfoSub* ConstructCallbackInfo(PIXL_CallbackInfoSub* info, int kind, void* context);

    /// <summary>
    /// U1 marshals the native one-byte bool. Without it, the default four-byte BOOL marshalling
    /// would read the wrong width; every bool return and parameter here carries the same attribute.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe partial bool IsSubscribeHandleValid(PIXL_SubscribeHandle* handle);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial int GetSubscribeHandleId(PIXL_SubscribeHandle* handle);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyCallbackInfo(PIXL_CallbackInfoSub* info);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial sbyte* GetResultText(PIXL_Result* result);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe partial bool IsResultOk(PIXL_Result* result);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyResult(PIXL_Result* result);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_Result* CopyResult(PIXL_Result* result, PIXL_Result* source);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void SetRequestOption(PIXL_URequestSub* request, int option);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyRequest(PIXL_URequestSub* request);

    /// <summary>
    /// Builds a request inside the storage given as request. The open-mode value it takes is what
    /// ToPixlOpenMode produces from the managed SubscriptionMode.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_URequestSub* ConstructRequest(PIXL_URequestSub* request, PIXL_UTopic* topic, PIXL_CallbackManager* callbackManager, PIXL_PSOpenMode.OpenMode openMode);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe partial bool RegisterCallback(PIXL_CallbackManager* callbackManager, PIXL_CallbackInfoSub* info);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyCallbackManager(PIXL_CallbackManager* callbackManager);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_CallbackManager* ConstructCallbackManager(PIXL_CallbackManager* callbackManager, PIXL_UArticleSub.NoCallback* noCallback);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyTopic(PIXL_UTopic* topic);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void FreeNativeString(sbyte* text);

    [DllImport("b", EntryPoint = "??_FAFX_TRACE_STATE@@QAEXXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial void AbortOnAllocFailure();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void __CxxUnregisterExceptionObject(void* exceptionObject, int unwind);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial int __CxxQueryExceptionSize();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial int __CxxDetectRethrow(void* exceptionPointers);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildObject);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial int WideCharToMultiByte(uint codePage, uint flags, char* source, int sourceLength, sbyte* destination, int destinationLength, sbyte* defaultChar, int* usedDefaultChar);

    /// <summary>
    /// MoveChars and MoveString copy through memmove, so overlapping source and destination ranges
    /// are handled correctly.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void* memmove(void* destination, void* source, uint count);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_UTopic* ConstructTopic(PIXL_UTopic* topic, sbyte* service, sbyte* symbol);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroySubscribeHandle(PIXL_SubscribeHandle* handle);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_SubscribeHandle* ConstructSubscribeHandle(PIXL_SubscribeHandle* handle);

    [DllImport("b", EntryPoint = "??3@YAXPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void delete(void* block);

    [DllImport("b", EntryPoint = "??2@YAPAXI@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void* @new(uint size);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_UArticleSub.NoCallback* ConstructNoCallback(PIXL_UArticleSub.NoCallback* callback);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_UStatusSubCallback* ConstructStatusSubCallback(PIXL_UStatusSubCallback* callback);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_UQoSSubCallback* ConstructQoSSubCallback(PIXL_UQoSSubCallback* callback);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void* __RTDynamicCast(void* instance, int offset, void* sourceType, void* targetType, int isReference);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe partial bool GetNextValue(PIXL_URecSubIterator* iterator, PIXL_Value** value);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void FreeNativeBuffer(sbyte* buffer);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_FieldDesc* GetFieldDesc(PIXL_URecSubIterator* iterator);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe partial bool IsIteratorAtEnd(PIXL_URecSubIterator* iterator);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe partial bool MoveIteratorNext(PIXL_URecSubIterator* iterator);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyRecSubIterator(PIXL_URecSubIterator* iterator);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_URecSubIterator* ConstructRecSubIterator(PIXL_URecSubIterator* iterator, PIXL_URecSub* recSub);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial sbyte* GetStringChars(PIXL_String* text);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyPixlString(PIXL_String* text);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_String* ConstructPixlString(PIXL_String* text);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_SessionSubCallback* ConstructSessionSubCallback(PIXL_SessionSubCallback* callback);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_UPermSubCallback* ConstructPermSubCallback(PIXL_UPermSubCallback* callback);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_URecSubCallback* ConstructRecSubCallback(PIXL_URecSubCallback* callback);

    [DllImport("b", EntryPoint = "??_F?$AFX_EXTRA_STATE@VAFX_MODULE_STATE@@@@QAEXXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyRecSubCallback(PIXL_URecSubCallback* callback);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_Result* AssignResult(PIXL_Result* result, PIXL_Result* source);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_Result* ConstructResult(PIXL_Result* result);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyChainRequest(PIXL_UChainRequest* request);

    /// <summary>
    /// Argument order is storage, topic, open mode, chain mode, article callback. Under ThisCall,
    /// the storage pointer becomes the object the native constructor runs on.
    /// </summary>
    [DllImport("ZenraNix.DataAPI.XenithServices.Native.Pixl.dll", EntryPoint = "??0ChainRequest@Pixl@Native@XenithServices@DataAPI@ZenraNix@@QAE@PBDK0W4OpenMode@PIXL@234@@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_UChainRequest* ConstructChainRequest(PIXL_UChainRequest* request, PIXL_UTopic* topic, PIXL_PSOpenMode.OpenMode openMode, PIXL_UChainMode* chainMode, PIXL_UChainArticleCallback* callback);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyChainMode(PIXL_UChainMode* chainMode);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_UChainMode* ConstructChainMode(PIXL_UChainMode* chainMode, [MarshalAs(UnmanagedType.U1)] bool flag);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyChainHandle(PIXL_UChainHandle* handle);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_UChainHandle* ConstructChainHandle(PIXL_UChainHandle* handle);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_HookUp* thePIXLHookUp();

    [DllImport("ZenraNix.DataAPI.XenithServices.Native.Pixl.dll", EntryPoint = "?QueryInterface@HookUp@PIXL@@QAEPAUInitInterface@234@PAVResult@23@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_Result* PIXL_DoInitInterface(PIXL_Result* p0, PIXL_URecSubInterface* p1);

    [DllImport("ZenraNix.DataAPI.XenithServices.Native.Pixl.dll", EntryPoint = "?QueryInterface@TSI6@HookUp@PIXL@@QAEPAVTSI_Interface@234@PAVtype_info@@PAVResult@23@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_UInterface* PIXL_DoQueryInterface(PIXL_ProtocolHandle* p0, type_info* p1, PIXL_Result* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void ResetResult(PIXL_Result* result);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial PIXL_Result* MoveResult(PIXL_Result* result, PIXL_Result* source);

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void SwapContainers(std._Container_base0* left, std._Container_base0* right);

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial int GetRuntimeCounterA();

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial int GetRuntimeCounterB();

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void SetRequestFields(PIXL_URequestSub* request, std.StringSet* fields);

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void SetRequestDataModel(PIXL_URequestSub* request, PIXL_PSSubDataModel.DataModel dataModel);

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial std.locale.id* ConstructLocaleId(std.locale.id* id, uint value);

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial double _hypot(double x, double y);

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void __ExceptionPtrCopy(void* destination, void* source);

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial std.exception* CopyException(std.exception* destination, std.exception* source);

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void DestroyException(std.exception* exception);

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial sbyte* GetSystemErrorText(int errorValue);

    [DllImport("MSVCP120.dll", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial sbyte* GetGenericErrorText(int errorValue);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial void* _getFiberPtrId();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial void _amsg_exit(int errorNumber);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial void __security_init_cookie();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial void Sleep(uint milliseconds);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial void _cexit();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe partial int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static partial void terminate();

    /// <summary>
    /// Maps the native chain error code one-to-one onto PIXL.ChainError across fifteen named cases,
    /// and converts the optional native text. A code outside those cases leaves chainError at
    /// default(PIXL.ChainError).
    /// </summary>
    internal static unsafe PIXL.ChainErrorEventArgs MakeChainErrorArgs(PIXL_UChainError code, sbyte* txt)
    {
        PIXL.ChainError chainError = default;
        switch (code)
        {
            case PIXL_UChainError.NoErrorOccurred:
                chainError = PIXL.ChainError.NoErrorOccurred;
                break;

            case PIXL_UChainError.BadCode:
                chainError = PIXL.ChainError.BadCode;
                break;

            case PIXL_UChainError.InvalidSymbolTopic:
                chainError = PIXL.ChainError.InvalidSymbolTopic;
                break;

            case PIXL_UChainError.Unauthorized:
                chainError = PIXL.ChainError.Unauthorized;
                break;

            case PIXL_UChainError.NotInDatamodel:
                chainError = PIXL.ChainError.NotInDatamodel;
                break;

            case PIXL_UChainError.ChangeNotInList:
                chainError = PIXL.ChainError.ChangeNotInList;
                break;

            case PIXL_UChainError.InvalidLocation:
                chainError = PIXL.ChainError.InvalidLocation;
                break;

            case PIXL_UChainError.InvalidLink:
                chainError = PIXL.ChainError.InvalidLink;
                break;

            case PIXL_UChainError.CancelledByClient:
                chainError = PIXL.ChainError.CancelledByClient;
                break;

            case PIXL_UChainError.LocationEmpty:
                chainError = PIXL.ChainError.LocationEmpty;
                break;

            case PIXL_UChainError.LimitExceeded:
                chainError = PIXL.ChainError.LimitExceeded;
                break;

            case PIXL_UChainError.Unknown:
                chainError = PIXL.ChainError.Unknown;
                break;

            case PIXL_UChainError.RequestsQueueTimeout:
                chainError = PIXL.ChainError.RequestsQueueTimeout;
                break;

            case PIXL_UChainError.DatamodelOff:
                chainError = PIXL.ChainError.DatamodelOff;
                break;

            case PIXL_UChainError.DatafeedOff:
                chainError = PIXL.ChainError.DatafeedOff;
                break;
        }
        string message;
        // A null pointer yields a null message, not an empty string, so consumers of
        // ChainErrorEventArgs must allow for a null message.
        if (txt == null)
        {
            message = null;
        }
        else
        {
            sbyte* ptr = txt;
            // Manual strlen that stops at the first zero byte: for "Bad", ptr ends 3 bytes past
            // txt and count is 3. An empty string skips the loop and passes count 0.
            if (*txt != 0)
            {
                do
                {
                    ptr++;
                }
                while (*ptr != 0);
            }
            int count = (int)(ptr - txt);
            // The count excludes the terminator, so ConvertToManagedString receives exactly the
            // text bytes.
            message = ConvertToManagedString(txt, (uint)count);
        }
        return new PIXL.ChainErrorEventArgs(message, chainError);
    }

    /// <summary>
    /// Returns the wide-char buffer size, terminator included, for the first _count bytes. Code
    /// page 3 is CP_THREAD_ACP, the calling thread's ANSI code page. Example: "abc" with _count 3
    /// converts to 3 wide chars, so 4 is returned. _count 0 gives 0 from the query, which is
    /// allowed, so 1 is returned.
    /// </summary>
    internal static unsafe uint GetWideLength(sbyte* _str, uint _count)
    {
        // MultiByteToWideChar takes an int length, so counts above int.MaxValue are rejected
        // before the cast could turn them negative.
        if (_count > 2147483647u)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        uint num = (uint)MultiByteToWideChar(3u, 0u, _str, (int)_count, null, 0);
        // Zero from non-empty input means the conversion failed; zero from empty input is the
        // normal result and passes through.
        if (num == 0u && _count != 0u)
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        return num + 1u;
    }

    /// <summary>
    /// _size counts wide chars of 2 bytes each, so the byte request is _size &lt;&lt; 1 (size 4
    /// gives 8 bytes). Sizes above int.MaxValue would overflow the shift, so uint.MaxValue is
    /// requested instead. The block pointer goes into the buffer's first slot, where
    /// GetBufferPointer and FreeStringBuffer read it.
    /// </summary>
    internal static unsafe msclr.interop.details.WideCharBuffer* InitStringBuffer(msclr.interop.details.WideCharBuffer* buffer, uint _size)
    {
        uint byteCount = (_size <= 2147483647u) ? (_size << 1) : uint.MaxValue;
        *(void**)buffer = AllocateRaw(byteCount);
        return buffer;
    }

    internal static unsafe void FreeStringBuffer(msclr.interop.details.WideCharBuffer* buffer)
    {
        FreeRaw(*(void**)buffer);
    }

    /// <summary>
    /// Converts into _dest, which holds _size wide chars, and appends a terminator, so success
    /// needs room for it: num must be below _size. Example: _size 4 from GetWideLength for "abc"
    /// and _count 3 give num 3, which is below 4, so _dest[3] becomes '\0'.
    /// </summary>
    internal static unsafe void ConvertToWide(char* _dest, uint _size, sbyte* _src, uint _count)
    {
        if (_size <= 2147483647u && _count <= 2147483647u)
        {
            uint num = (uint)MultiByteToWideChar(3u, 0u, _src, (int)_count, _dest, (int)_size);
            // num 0 is accepted only for a one-slot buffer, the empty-input case where _dest[0]
            // gets the terminator. Any other zero result, or a completely full buffer, is reported
            // as a failed conversion.
            if (num < _size && (num != 0u || _size == 1u))
            {
                _dest[num] = '\0';
                return;
            }
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
    }

    internal static unsafe char* GetBufferPointer(msclr.interop.details.WideCharBuffer* buffer)
    {
        return *(char**)buffer;
    }

    /// <summary>
    /// GetChainSubscription resolves the handler to its ChainSubscription through a weak reference.
    /// If that object has been collected, the pattern match fails and the completion is dropped
    /// without error. The mgr, handle and image pointers are not read.
    /// </summary>
    internal static unsafe void OnChainCompleteNative(ChainSubscriptionHandler* handler, PIXL_UChainManager* mgr, PIXL_UChainHandle* handle, PIXL_UChainArticle* image)
    {
        if (GetChainSubscription(handler) is ChainSubscription chainSubscription)
        {
            Debug.WriteLine($"[CHAIN {chainSubscription.m_request.Symbol}] complete");
            chainSubscription.OnChainComplete();
        }
    }

    /// <summary>
    /// pos is passed through unchanged as the item position. link is copied into a managed string
    /// before the event is raised, so handlers never hold the native pointer.
    /// </summary>
    internal static unsafe void OnChainAddNative(ChainSubscriptionHandler* handler, PIXL_UChainManager* mgr, PIXL_UChainHandle* handle, int pos, sbyte* link)
    {
        if (GetChainSubscription(handler) is ChainSubscription chainSubscription)
        {
            Debug.WriteLine($"[CHAIN {chainSubscription.m_request.Symbol}] add({pos}, {new string(link)})");
            PIXL.ChainItemEventArgs e = new PIXL.ChainItemEventArgs(ChainUpdateType.Add, new ChainItem(new string(link), pos));
            chainSubscription.OnChainItemUpdated(e);
        }
    }

    /// <summary>
    /// Same path as OnChainAddNative, but the item is tagged Update and carries the replacement
    /// link for that position.
    /// </summary>
    internal static unsafe void OnChainChangeNative(ChainSubscriptionHandler* handler, PIXL_UChainManager* mgr, PIXL_UChainHandle* handle, int pos, sbyte* newlink)
    {
        if (GetChainSubscription(handler) is ChainSubscription chainSubscription)
        {
            Debug.WriteLine($"[CHAIN {chainSubscription.m_request.Symbol}] change({pos}, {new string(newlink)}");
            PIXL.ChainItemEventArgs e = new PIXL.ChainItemEventArgs(ChainUpdateType.Update, new ChainItem(new string(newlink), pos));
            chainSubscription.OnChainItemUpdated(e);
        }
    }

    internal static unsafe void OnChainRemoveNative(ChainSubscriptionHandler* handler, PIXL_UChainManager* mgr, PIXL_UChainHandle* handle, int pos)
    {
        if (GetChainSubscription(handler) is ChainSubscription chainSubscription)
        {
            Debug.WriteLine($"[CHAIN {chainSubscription.m_request.Symbol}] remove({pos}");
            // A removal carries only a position, so its ChainItem gets an empty link.
            PIXL.ChainItemEventArgs e = new PIXL.ChainItemEventArgs(ChainUpdateType.Remove, new ChainItem(string.Empty, pos));
            chainSubscription.OnChainItemUpdated(e);
        }
    }

    internal static unsafe void OnChainErrorNative(ChainSubscriptionHandler* handler, PIXL_UChainManager* mgr, PIXL_UChainHandle* handle, PIXL_UChainError code, sbyte* txt)
    {
        if (GetChainSubscription(handler) is ChainSubscription chainSubscription)
        {
            Debug.WriteLine($"[CHAIN {chainSubscription.m_request.Symbol}] error");
            // The numeric code and native text become a ChainErrorEventArgs through
            // MakeChainErrorArgs; a null txt gives a null message.
            PIXL.ChainErrorEventArgs e = MakeChainErrorArgs(code, txt);
            chainSubscription.OnSubscriptionError(e);
        }
    }

    internal static unsafe void OnChainStatusNative(ChainSubscriptionHandler* handler, PIXL_UChainManager* mgr, PIXL_UChainHandle* handle, PIXL_UStatusSub* status, int beforeStatus)
    {
        if (GetChainSubscription(handler) is ChainSubscription chainSubscription)
        {
            Debug.WriteLine($"[CHAIN {chainSubscription.m_request.Symbol}] status");
            // The event id comes from the native chain handle through GetChainHandleId.
            // MakeSubscriptionStatusArgs builds the args from that id and the native status
            // object.
            PIXL.SubscriptionStatusEventArgs e = MakeSubscriptionStatusArgs(GetChainHandleId(handle), status);
            chainSubscription.OnSubscriptionStatus(e);
        }
    }

    /// <summary>
    /// The native ChainSubscriptionHandler holds a WeakReferenceRoot 4 bytes in. That slot holds a
    /// GCHandle whose target is a WeakReference, and the WeakReference's Target is the
    /// ChainSubscription. The cast yields null once the subscription has been collected.
    /// </summary>
    internal static unsafe ChainSubscription GetChainSubscription(ChainSubscriptionHandler* handler)
    {
        return (ChainSubscription)GetGcHandleTarget((WeakReferenceRoot*)((byte*)handler + 4)).Target;
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target and stores its raw value in the root's first
    /// slot. SetGcHandleTarget later gives it a WeakReference, so the native side keeps the
    /// WeakReference reachable but not the managed object behind it.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe WeakReferenceRoot* AllocGcHandle(WeakReferenceRoot* root)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(void**)root = handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Frees the handle and nulls the slot. Pair it exactly once with AllocGcHandle: afterward the
    /// slot holds no handle for Get or Set to convert.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeGcHandle(WeakReferenceRoot* root)
    {
        IntPtr handle = new IntPtr(*(void**)root);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Free();
        *(void**)root = null;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe WeakReferenceRoot* SetGcHandleTarget(WeakReferenceRoot* root, WeakReference target)
    {
        IntPtr handle = new IntPtr(*(void**)root);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Target = target;
        return root;
    }

    /// <summary>
    /// Returns the WeakReference stored by SetGcHandleTarget. Callers still read .Target and must
    /// handle null when the referent is gone.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe WeakReference GetGcHandleTarget(WeakReferenceRoot* root)
    {
        IntPtr handle = new IntPtr(*(void**)root);
        GCHandle gcHandle = (GCHandle)handle;
        return (WeakReference)gcHandle.Target;
    }

    /// <summary>
    /// Deleting-destructor pattern: the handler is always destroyed, and bit 0 of flags decides
    /// whether its memory is also freed with delete. flags 1 destroys and frees; flags 0 only
    /// destroys, for an object in storage owned elsewhere. The same pointer is returned in both
    /// cases.
    /// </summary>
    internal static unsafe void* ReleaseQoSHandle(QoSSubscriptionHandler* handler, uint flags)
    {
        DestroyQoSSubscriptionHandler(handler);
        if ((flags & 1u) != 0u)
        {
            delete(handler);
        }
        return handler;
    }

    /// <summary>
    /// Same flag rule as ReleaseQoSHandle: destroy always, and delete only when bit 0 is set.
    /// </summary>
    internal static unsafe void* ReleaseSubscribeHandle(PIXL_SubscribeHandle* handle, uint flags)
    {
        DestroySubscribeHandle(handle);
        if ((flags & 1u) != 0u)
        {
            delete(handle);
        }
        return handle;
    }

    /// <summary>
    /// The cast depends on the callback info sub-object sitting at offset 0 of the handler;
    /// ReleaseCallbackInfoB and the status and session variants below rely on the same layout.
    /// </summary>
    internal static unsafe void ReleaseCallbackInfoA(EnumDataCallbackHandler* handler)
    {
        DestroyCallbackInfo((PIXL_CallbackInfoSub*)handler);
    }

    internal static unsafe void ReleaseCallbackInfoB(EnumErrorCallbackHandler* handler)
    {
        DestroyCallbackInfo((PIXL_CallbackInfoSub*)handler);
    }

    /// <summary>
    /// Creates an empty native string. The length word at offset 16 and the capacity word at offset
    /// 20 are zeroed before TidyString runs. In this layout, the first 16 bytes hold the characters
    /// inline, or a pointer to them once capacity reaches 16.
    /// </summary>
    internal static unsafe NativeVectorBuffer* InitString(NativeVectorBuffer* str)
    {
        *(int*)((byte*)str + 16) = 0;
        *(int*)((byte*)str + 20) = 0;
        TidyString(str, false, 0u);
        return str;
    }

    internal static unsafe uint GetAllocatorMaxSize(std.CharAllocator* allocator)
    {
        return uint.MaxValue;
    }

    internal static unsafe uint GetTraitsMaxSize(std.CharAllocator* _Al)
    {
        return uint.MaxValue;
    }

    internal static unsafe uint GetStringAllocatorMaxSize(std.StringAllocator* allocator)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// One below uint.MaxValue (4294967294), while the allocator queries above report the full
    /// uint.MaxValue.
    /// </summary>
    internal static unsafe uint GetStringMaxSize(NativeVectorBuffer* str)
    {
        return 4294967294u;
    }

    internal static unsafe sbyte* AllocateChars(uint _Count, sbyte* hint)
    {
        void* ptr = null;
        if (_Count != 0u)
        {
            if (uint.MaxValue < _Count || (ptr = @new(_Count)) == null)
            {
                AbortOnAllocFailure();
                return null;
            }
        }
        return (sbyte*)ptr;
    }

    internal static unsafe sbyte* AllocateWithCharAllocator(std.CharAllocator* allocator, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0u)
        {
            if (uint.MaxValue < _Count || (ptr = @new(_Count)) == null)
            {
                AbortOnAllocFailure();
                return null;
            }
        }
        return (sbyte*)ptr;
    }

    internal static unsafe sbyte* AllocateWithStringAllocator(std.StringAllocator* allocator, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0u)
        {
            if (uint.MaxValue < _Count || (ptr = @new(_Count)) == null)
            {
                AbortOnAllocFailure();
                return null;
            }
        }
        return (sbyte*)ptr;
    }

    internal static unsafe std.StringConstIterator* InitConstIterator(std.StringConstIterator* iterator)
    {
        *(int*)((byte*)iterator + 16) = 0;
        *(int*)((byte*)iterator + 20) = 0;
        return iterator;
    }

    internal static unsafe std.StringIterator* InitIterator(std.StringIterator* iterator, std.CharAllocator* allocator)
    {
        *(int*)((byte*)iterator + 16) = 0;
        *(int*)((byte*)iterator + 20) = 0;
        return iterator;
    }

    /// <summary>
    /// A zero count returns _First1 without calling memmove; otherwise _Count bytes are copied, and
    /// overlap is allowed.
    /// </summary>
    internal static unsafe sbyte* MoveChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return (_Count == 0u) ? _First1 : (sbyte*)memmove(_First1, _First2, _Count);
    }

    /// <summary>
    /// Placement form: nothing is allocated and _Where is returned unchanged. The two-argument
    /// delete below is its empty partner, reached only when an in-place construction did not
    /// finish.
    /// </summary>
    internal static unsafe void* @new(uint size, void* _Where)
    {
        return _Where;
    }

    internal static unsafe void delete(void* block, void* where)
    {
    }

    /// <summary>
    /// Placement-construct pattern: writes *value into *_Ptr when _Ptr is non-null. constructed is
    /// set only after the write, so the finally calls the placement delete only if the write threw.
    /// That delete is empty, so nothing is freed on either path.
    /// </summary>
    internal static unsafe void ConstructPointer(std.CharAllocator* allocator, sbyte** _Ptr, sbyte** value)
    {
        sbyte** where = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *value;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(where, _Ptr);
            }
        }
    }

    internal static unsafe void ConstructPointerValue(std.CharAllocator* _Al, sbyte** _Ptr, sbyte** value)
    {
        sbyte** where = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *value;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(where, _Ptr);
            }
        }
    }

    internal static unsafe sbyte** ForwardPointer(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructStringAllocatorPointer(std.StringAllocator* allocator, sbyte** _Ptr, sbyte** value)
    {
        sbyte** where = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *value;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(where, _Ptr);
            }
        }
    }

    /// <summary>
    /// Moves _Right into _Left and leaves _Right empty. A capacity below 16 means the characters
    /// are inline, so length + 1 bytes are copied, terminator included: "hi" copies 3 bytes.
    /// Otherwise only the heap pointer is taken, and _Right's pointer is cleared so the block keeps
    /// a single owner. Length and capacity are copied next, and TidyString resets _Right.
    /// </summary>
    internal static unsafe void MoveString(NativeVectorBuffer* _Left, NativeVectorBuffer* _Right)
    {
        if (*(uint*)((byte*)_Right + 20) < 16u)
        {
            uint num = (uint)(*(int*)((byte*)_Right + 16) + 1);
            if (num != 0u)
            {
                memmove(_Left, _Right, num);
            }
        }
        else
        {
            sbyte** where = (sbyte**)_Left;
            bool constructed = false;
            try
            {
                if (_Left != null)
                {
                    *(sbyte**)_Left = *(sbyte**)_Right;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(where, _Left);
                }
            }
            *(sbyte**)_Right = null;
        }
        *(int*)((byte*)_Left + 16) = *(int*)((byte*)_Right + 16);
        *(int*)((byte*)_Left + 20) = *(int*)((byte*)_Right + 20);
        TidyString(_Right, false, 0u);
    }

    internal static unsafe NativeVectorBuffer* ForwardString(NativeVectorBuffer* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Starts str empty, the same way InitString does, then moves _Right in, so str's previous
    /// bytes are never read as a string.
    /// </summary>
    internal static unsafe NativeVectorBuffer* MoveConstructString(NativeVectorBuffer* str, NativeVectorBuffer* _Right)
    {
        *(int*)((byte*)str + 16) = 0;
        *(int*)((byte*)str + 20) = 0;
        TidyString(str, false, 0u);
        MoveString(str, _Right);
        return str;
    }

    internal static unsafe void DestroyPointer(std.CharAllocator* allocator, sbyte** _Ptr)
    {
    }

    internal static unsafe void DestroyPointerValue(std.CharAllocator* _Al, sbyte** _Ptr)
    {
    }

    internal static unsafe void DestroyStringAllocatorPointer(std.StringAllocator* allocator, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// count is not used; the block is freed with delete alone.
    /// </summary>
    internal static unsafe void DeallocateChars(std.CharAllocator* allocator, sbyte* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateStringAllocatorChars(std.StringAllocator* allocator, sbyte* _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    internal static unsafe std.CharAllocator* SelectCharAllocator(std.CharAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe std.StringAllocator* SelectStringAllocator(std.StringAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe std.StringAllocator* GetIteratorAllocator(std.StringIterator* iterator, std.StringAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Passes true, while every setup path passes false. Destroy paths here (DestroyString,
    /// DeleteString, EraseSubtree and the node-string destroy helpers) all use true.
    /// </summary>
    internal static unsafe void DestroyString(NativeVectorBuffer* str)
    {
        TidyString(str, true, 0u);
    }

    internal static unsafe sbyte* ForwardChars(sbyte* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Raises the QoS subscription's status event with the native handle id. A collected
    /// QoSSubscription or a null m_subscriptionStatusEvent means nothing is raised.
    /// </summary>
    internal static unsafe void OnQoSStatusNative(QoSSubscriptionHandler* handler, PIXL_SubscribeHandle* subscribeHandle, PIXL_UStatusSub* statusSub)
    {
        if (GetQoSSubscription(handler) is QoSSubscription qosSubscription)
        {
            PIXL.SubscriptionStatusEventArgs e = MakeSubscriptionStatusArgs(GetSubscribeHandleId(subscribeHandle), statusSub);
            qosSubscription.m_subscriptionStatusEvent?.Invoke(qosSubscription, e);
        }
    }

    internal static unsafe void OnQoSArticleNative(QoSSubscriptionHandler* handler, PIXL_USessionSub* sessionSub, PIXL_SubscribeHandle* subscribeHandle, PIXL_UArticleSub* articleSub)
    {
    }

    /// <summary>
    /// Native code calls this with a pointer 4 bytes into the QoSSubscriptionHandler. Subtracting 4
    /// gives the handler start, and GetQoSSubscription then adds 12 to reach the weak-reference
    /// root. sessionSub and isData are not passed on.
    /// </summary>
    internal static unsafe void OnQoSStatusThunk(QoSSubscriptionHandler* handler, PIXL_USessionSub* sessionSub, PIXL_SubscribeHandle* subscribeHandle, PIXL_UStatusSub* statusSub, [MarshalAs(UnmanagedType.U1)] bool isData)
    {
        OnQoSStatusNative((QoSSubscriptionHandler*)((byte*)handler - 4), subscribeHandle, statusSub);
    }

    /// <summary>
    /// The weak-reference root lies 12 bytes into the QoS handler, unlike 4 for chain and session
    /// handlers and 20 for subscription handlers.
    /// </summary>
    internal static unsafe QoSSubscription GetQoSSubscription(QoSSubscriptionHandler* handler)
    {
        return (QoSSubscription)GetGcHandleTarget((WeakReferenceRoot*)((byte*)handler + 12)).Target;
    }

    /// <summary>
    /// True when _Ptr points at one of the string's current characters, from its start up to, but
    /// not including, start plus length. The terminator and spare capacity count as outside, and
    /// null is never inside. Example: inline "abc" at address A gives true for A to A+2 and false
    /// for A+3.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInsideString(NativeVectorBuffer* str, sbyte* _Ptr)
    {
        if (_Ptr != null)
        {
            uint capacity = *(uint*)((byte*)str + 20);
            // Capacity of 16 or more means the first slot is a heap pointer; otherwise the
            // struct's own bytes are the character array.
            sbyte* begin = (16u <= capacity) ? *(sbyte**)str : (sbyte*)str;
            if (_Ptr >= begin)
            {
                sbyte* data = (16u <= capacity) ? *(sbyte**)str : (sbyte*)str;
                if (data + *(int*)((byte*)str + 16) > _Ptr)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Reads the length word at offset 16; the terminator is not counted.
    /// </summary>
    internal static unsafe uint GetStringLength(NativeVectorBuffer* str)
    {
        return *(uint*)((byte*)str + 16);
    }

    /// <summary>
    /// Counts bytes up to the first zero: "" gives 0 and "abc" gives 3. _First must be non-null and
    /// zero-terminated.
    /// </summary>
    internal static unsafe uint GetCharsLength(sbyte* _First)
    {
        uint result;
        if (*_First == 0)
        {
            result = 0u;
        }
        else
        {
            sbyte* ptr = _First;
            do
            {
                ptr++;
            }
            while (*ptr != 0);
            result = (uint)(int)(ptr - _First);
        }
        return result;
    }

    /// <summary>
    /// Measures the C string the same way as GetCharsLength, then passes the pointer and length to
    /// the three-argument AssignString.
    /// </summary>
    internal static unsafe NativeVectorBuffer* AssignString(NativeVectorBuffer* str, sbyte* _Ptr)
    {
        uint count;
        if (*_Ptr == 0)
        {
            count = 0u;
        }
        else
        {
            sbyte* ptr = _Ptr;
            do
            {
                ptr++;
            }
            while (*ptr != 0);
            count = (uint)(int)(ptr - _Ptr);
        }
        return AssignString(str, _Ptr, count);
    }

    /// <summary>
    /// Empty-initializes exactly like InitString(str), then assigns the C string's measured bytes,
    /// so assignment always starts from zeroed length and capacity.
    /// </summary>
    internal static unsafe NativeVectorBuffer* InitString(NativeVectorBuffer* str, sbyte* _Ptr)
    {
        *(int*)((byte*)str + 16) = 0;
        *(int*)((byte*)str + 20) = 0;
        TidyString(str, false, 0u);
        uint count;
        if (*_Ptr == 0)
        {
            count = 0u;
        }
        else
        {
            sbyte* ptr = _Ptr;
            do
            {
                ptr++;
            }
            while (*ptr != 0);
            count = (uint)(int)(ptr - _Ptr);
        }
        AssignString(str, _Ptr, count);
        return str;
    }

    /// <summary>
    /// The service name is copied first. Down, Up and Reconnecting map by name, and any other
    /// native state leaves default(PIXL.ServiceState).
    /// </summary>
    internal static unsafe PIXL.ServiceInfoEventArgs MakeServiceInfoArgs(PIXL_ServiceDesc.ServiceState serviceState, sbyte* serviceName)
    {
        PIXL.ServiceState state = default;
        string name = new string(serviceName);
        switch (serviceState)
        {
            case PIXL_ServiceDesc.ServiceState.Down:
                state = PIXL.ServiceState.Down;
                break;
            case PIXL_ServiceDesc.ServiceState.Up:
                state = PIXL.ServiceState.Up;
                break;
            case PIXL_ServiceDesc.ServiceState.Reconnecting:
                state = PIXL.ServiceState.Reconnecting;
                break;
        }
        return new PIXL.ServiceInfoEventArgs(name, state);
    }

    /// <summary>
    /// Title and data are copied into managed strings and raised through the session's info event.
    /// sessionSub and subscribeInfoHandle are not read.
    /// </summary>
    internal static unsafe void OnSessionInfoNative(SessionHandler* handler, PIXL_USessionSub* sessionSub, int subscribeInfoHandle, sbyte* pszTitle, sbyte* pszData)
    {
        if (GetSession(handler) is Session session)
        {
            PIXL.SessionInfoEventArgs e = new PIXL.SessionInfoEventArgs(new string(pszTitle), new string(pszData));
            session.m_sessionInfoEvent?.Invoke(session, e);
        }
    }

    /// <summary>
    /// The session's weak-reference root lies 4 bytes into the SessionHandler.
    /// </summary>
    internal static unsafe Session GetSession(SessionHandler* handler)
    {
        return (Session)GetGcHandleTarget((WeakReferenceRoot*)((byte*)handler + 4)).Target;
    }

    /// <summary>
    /// Shared by the image and update thunks, which differ only in isImage. The native record
    /// becomes a managed dictionary through ToQuoteItemDictionary before the event is raised, and
    /// the id comes from GetSubscribeHandleId.
    /// </summary>
    internal static unsafe void OnSubscriptionDataNative(SubscriptionHandler* handler, PIXL_SubscribeHandle* subscribeHandle, [MarshalAs(UnmanagedType.U1)] bool isImage, PIXL_URecSub* pRecSub)
    {
        if (GetSubscription(handler) is Subscription subscription)
        {
            IQuoteItemDictionary quoteItemDictionary = ToQuoteItemDictionary(pRecSub);
            PIXL.SubscriptionDataEventArgs e = new PIXL.SubscriptionDataEventArgs(GetSubscribeHandleId(subscribeHandle), isImage, quoteItemDictionary);
            subscription.m_subscriptionDataEvent?.Invoke(subscription, e);
        }
    }

    internal static unsafe void OnSubscriptionStatusNative(SubscriptionHandler* handler, PIXL_SubscribeHandle* subscribeHandle, PIXL_UStatusSub* statusSub)
    {
        if (GetSubscription(handler) is Subscription subscription)
        {
            PIXL.SubscriptionStatusEventArgs e = MakeSubscriptionStatusArgs(GetSubscribeHandleId(subscribeHandle), statusSub);
            subscription.m_subscriptionStatusEvent?.Invoke(subscription, e);
        }
    }

    internal static unsafe void OnSubscriptionArticleNative(SubscriptionHandler* handler, PIXL_USessionSub* sessionSub, PIXL_SubscribeHandle* subscribeHandle, PIXL_UArticleSub* articleSub)
    {
    }

    internal static unsafe void OnSubscriptionPermissionNative(SubscriptionHandler* handler, PIXL_USessionSub* sessionSub, PIXL_SubscribeHandle* subscribeHandle, PIXL_UPermSub* permSub)
    {
    }

    /// <summary>
    /// Receives a pointer 8 bytes into the SubscriptionHandler. Subtracting 8 gives the handler
    /// start, to which GetSubscription adds 20. Each thunk's offset must match where its callback
    /// sub-object sits in the handler.
    /// </summary>
    internal static unsafe void OnSubscriptionImageThunk(SubscriptionHandler* handler, PIXL_USessionSub* sessionSub, PIXL_SubscribeHandle* subscribeHandle, PIXL_URecSub* recSub)
    {
        OnSubscriptionDataNative((SubscriptionHandler*)((byte*)handler - 8), subscribeHandle, isImage: true, recSub);
    }

    internal static unsafe void OnSubscriptionUpdateThunk(SubscriptionHandler* handler, PIXL_USessionSub* sessionSub, PIXL_SubscribeHandle* subscribeHandle, PIXL_URecSub* recSub, PIXL_URecSubDelta* delta)
    {
        // delta is dropped, so updates are raised with the full record and isImage set to false.
        OnSubscriptionDataNative((SubscriptionHandler*)((byte*)handler - 8), subscribeHandle, isImage: false, recSub);
    }

    internal static unsafe void OnSubscriptionStatusThunk(SubscriptionHandler* handler, PIXL_USessionSub* sessionSub, PIXL_SubscribeHandle* subscribeHandle, PIXL_UStatusSub* statusSub, [MarshalAs(UnmanagedType.U1)] bool isData)
    {
        // Status callbacks sit 12 bytes in: pointer P arrives, P - 12 is the handler start, and
        // the root is read at P - 12 + 20 = P + 8.
        OnSubscriptionStatusNative((SubscriptionHandler*)((byte*)handler - 12), subscribeHandle, statusSub);
    }

    internal static unsafe void OnSubscriptionQoSNative(SubscriptionHandler* handler, PIXL_USessionSub* sessionSub, PIXL_SubscribeHandle* subscribeHandle, PIXL_UQoSSub* qosSub)
    {
    }

    /// <summary>
    /// The subscription's weak-reference root lies 20 bytes into the SubscriptionHandler.
    /// </summary>
    internal static unsafe Subscription GetSubscription(SubscriptionHandler* handler)
    {
        return (Subscription)GetGcHandleTarget((WeakReferenceRoot*)((byte*)handler + 20)).Target;
    }

    /// <summary>
    /// Same flag rule as ReleaseQoSHandle; ReleaseChainSubscriptionHandle and ReleaseSessionHandle
    /// below follow it too.
    /// </summary>
    internal static unsafe void* ReleaseChainHandle(PIXL_UChainHandle* handle, uint flags)
    {
        DestroyChainHandle(handle);
        if ((flags & 1u) != 0u)
        {
            delete(handle);
        }
        return handle;
    }

    internal static unsafe void* ReleaseChainSubscriptionHandle(ChainSubscriptionHandler* handler, uint flags)
    {
        DestroyChainSubscriptionHandler(handler);
        if ((flags & 1u) != 0u)
        {
            delete(handler);
        }
        return handler;
    }

    /// <summary>
    /// Narrow buffer: _size is taken as a byte count, unlike InitStringBuffer, which doubles its
    /// size for wide chars.
    /// </summary>
    internal static unsafe msclr.interop.details.CharBuffer* InitCharBuffer(msclr.interop.details.CharBuffer* buffer, uint _size)
    {
        *(void**)buffer = AllocateRaw(_size);
        return buffer;
    }

    internal static unsafe void FreeCharBuffer(msclr.interop.details.CharBuffer* buffer)
    {
        FreeRaw(*(void**)buffer);
    }

    internal static unsafe sbyte* GetCharBufferPointer(msclr.interop.details.CharBuffer* buffer)
    {
        return *(sbyte**)buffer;
    }

    /// <summary>
    /// Hands the block to the caller and clears the slot, so a later FreeCharBuffer passes null to
    /// FreeRaw rather than the caller's block.
    /// </summary>
    internal static unsafe sbyte* DetachCharBuffer(msclr.interop.details.CharBuffer* buffer)
    {
        sbyte* result = *(sbyte**)buffer;
        *(sbyte**)buffer = null;
        return result;
    }

    internal static unsafe void* ReleaseSessionHandle(SessionHandler* handler, uint flags)
    {
        DestroySessionHandler(handler);
        if ((flags & 1u) != 0u)
        {
            delete(handler);
        }
        return handler;
    }

    /// <summary>
    /// Only the PIXL_Result 4 bytes in is destroyed; the first slot is not touched. The releaser
    /// and destroyer helpers further down use the same offset.
    /// </summary>
    internal static unsafe void DestroyInterfaceAccessor(PIXL_InterfaceAccessor* accessor)
    {
        DestroyResult((PIXL_Result*)((byte*)accessor + 4));
    }

    internal static unsafe void DestroySessionInterfaceAccessor(SessionInterfaceAccessor* accessor)
    {
        DestroyResult((PIXL_Result*)((byte*)accessor + 4));
    }

    /// <summary>
    /// Two 32-bit words: the owned pointer at 0 and the deleter at 4, both zeroed. The three
    /// accessors below all return the first word.
    /// </summary>
    internal static unsafe std.SessionSubPtr* InitSessionSubPtr(std.SessionSubPtr* ptr)
    {
        *(int*)ptr = 0;
        *(int*)((byte*)ptr + 4) = 0;
        return ptr;
    }

    internal static unsafe PIXL_USessionSub* GetSessionSubPointer(std.SessionSubPtr* ptr)
    {
        return *(PIXL_USessionSub**)ptr;
    }

    internal static unsafe PIXL_USessionSub* AccessSessionSub(std.SessionSubPtr* ptr)
    {
        return *(PIXL_USessionSub**)ptr;
    }

    internal static unsafe PIXL_USessionSub* DereferenceSessionSub(std.SessionSubPtr* ptr)
    {
        return *(PIXL_USessionSub**)ptr;
    }

    internal static unsafe std.ChainManagerPtr* InitChainManagerPtr(std.ChainManagerPtr* ptr)
    {
        *(int*)ptr = 0;
        *(int*)((byte*)ptr + 4) = 0;
        return ptr;
    }

    internal static unsafe PIXL_UChainManager* GetChainManagerPointer(std.ChainManagerPtr* ptr)
    {
        return *(PIXL_UChainManager**)ptr;
    }

    /// <summary>
    /// Gives up ownership by returning the stored pointer and nulling the slot. The deleter word is
    /// left as it was.
    /// </summary>
    internal static unsafe PIXL_USessionSub* ReleaseSessionSub(std.SessionSubPtr* ptr)
    {
        PIXL_USessionSub* result = *(PIXL_USessionSub**)ptr;
        *(PIXL_USessionSub**)ptr = null;
        return result;
    }

    /// <summary>
    /// Stores _Ptr as the owned object and zeroes the deleter slot at offset 4. GetSessionDeleter
    /// addresses that slot, and the deleter setters fill it with the interface pointer.
    /// </summary>
    internal static unsafe std.SessionSubHolder* InitSessionSubHolder(std.SessionSubHolder* holder, PIXL_USessionSub* _Ptr)
    {
        *(PIXL_USessionSub**)holder = _Ptr;
        *(int*)((byte*)holder + 4) = 0;
        return holder;
    }

    internal static unsafe SessionInterfaceDeleter* GetSessionDeleter(std.SessionSubHolder* holder)
    {
        return (SessionInterfaceDeleter*)((byte*)holder + 4);
    }

    /// <summary>
    /// Same release rule as ReleaseSessionSub, applied to the chain manager slot.
    /// </summary>
    internal static unsafe PIXL_UChainManager* ReleaseChainManager(std.ChainManagerPtr* ptr)
    {
        PIXL_UChainManager* result = *(PIXL_UChainManager**)ptr;
        *(PIXL_UChainManager**)ptr = null;
        return result;
    }

    internal static unsafe std.ChainManagerHolder* InitChainManagerHolder(std.ChainManagerHolder* holder, PIXL_UChainManager* _Ptr)
    {
        *(PIXL_UChainManager**)holder = _Ptr;
        *(int*)((byte*)holder + 4) = 0;
        return holder;
    }

    internal static unsafe ChainManagerInterfaceDeleter* GetChainManagerDeleter(std.ChainManagerHolder* holder)
    {
        return (ChainManagerInterfaceDeleter*)((byte*)holder + 4);
    }

    internal static unsafe PIXL_USessionSub* ForwardSessionSub(PIXL_USessionSub* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// An empty deleter holds a null interface pointer; the overload taking
    /// pSessionInterfaceReleaser stores that pointer instead.
    /// </summary>
    internal static unsafe SessionInterfaceDeleter* InitSessionDeleter(SessionInterfaceDeleter* deleter)
    {
        *(int*)deleter = 0;
        return deleter;
    }

    internal static unsafe ChainManagerInterfaceDeleter* InitChainManagerDeleter(ChainManagerInterfaceDeleter* deleter)
    {
        *(int*)deleter = 0;
        return deleter;
    }

    internal static unsafe SessionInterfaceDeleter* SetSessionDeleter(SessionInterfaceDeleter* deleter, PIXL_USessionSubInterface* pSessionInterfaceReleaser)
    {
        *(PIXL_USessionSubInterface**)deleter = pSessionInterfaceReleaser;
        return deleter;
    }

    internal static unsafe ChainManagerInterfaceDeleter* SetChainManagerDeleter(ChainManagerInterfaceDeleter* deleter, PIXL_UChainManagerInterface* pChainManagerInterfaceDestroyer)
    {
        *(PIXL_UChainManagerInterface**)deleter = pChainManagerInterfaceDestroyer;
        return deleter;
    }

    internal static unsafe SessionInterfaceDeleter* ForwardSessionDeleter(SessionInterfaceDeleter* _Arg)
    {
        return _Arg;
    }

    internal static unsafe SessionInterfaceDeleter* MoveSessionDeleter(SessionInterfaceDeleter* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ChainManagerInterfaceDeleter* ForwardChainManagerDeleter(ChainManagerInterfaceDeleter* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ChainManagerInterfaceDeleter* MoveChainManagerDeleter(ChainManagerInterfaceDeleter* _Arg)
    {
        return _Arg;
    }

    internal static unsafe PIXL_USessionSub* MoveSessionSub(PIXL_USessionSub* _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroySessionInterfaceReleaser(SessionInterfaceReleaser* releaser)
    {
        DestroyResult((PIXL_Result*)((byte*)releaser + 4));
    }

    internal static unsafe void DestroyChainManagerInterfaceDestroyer(ChainManagerInterfaceDestroyer* destroyer)
    {
        DestroyResult((PIXL_Result*)((byte*)destroyer + 4));
    }

    internal static unsafe SessionInterfaceDeleter* InitSessionDeleter(SessionInterfaceDeleter* deleter, PIXL_USessionSubInterface* pSessionInterfaceReleaser)
    {
        *(PIXL_USessionSubInterface**)deleter = pSessionInterfaceReleaser;
        return deleter;
    }

    internal static unsafe ChainManagerInterfaceDeleter* InitChainManagerDeleter(ChainManagerInterfaceDeleter* deleter, PIXL_UChainManagerInterface* pChainManagerInterfaceDestroyer)
    {
        *(PIXL_UChainManagerInterface**)deleter = pChainManagerInterfaceDestroyer;
        return deleter;
    }

    internal static unsafe void ReleaseStatusCallbackInfo(SubscriptionStatusCallbackHandler* handler)
    {
        DestroyCallbackInfo((PIXL_CallbackInfoSub*)handler);
    }

    internal static unsafe void ReleaseSessionCallbackInfo(SessionInfoCallbackHandler* handler)
    {
        DestroyCallbackInfo((PIXL_CallbackInfoSub*)handler);
    }

    /// <summary>
    /// Maps the six managed modes by name. Any other value falls through to default(OpenMode), the
    /// enum's zero value, so a mode added on the managed side must also be added here.
    /// </summary>
    internal static PIXL_PSOpenMode.OpenMode ToPixlOpenMode(PIXL.SubscriptionMode subscriptionMode)
    {
        PIXL_PSOpenMode.OpenMode result = default;
        switch (subscriptionMode)
        {
            case PIXL.SubscriptionMode.ImageUpdatesAndRefresh:
                result = PIXL_PSOpenMode.OpenMode.ImageUpdatesAndRefresh;
                break;
            case PIXL.SubscriptionMode.Refresh:
                result = PIXL_PSOpenMode.OpenMode.Refresh;
                break;
            case PIXL.SubscriptionMode.ImageAndProperScheduledUpdates:
                result = PIXL_PSOpenMode.OpenMode.ImageAndProperScheduledUpdates;
                break;
            case PIXL.SubscriptionMode.ImageOnly:
                result = PIXL_PSOpenMode.OpenMode.ImageOnly;
                break;
            case PIXL.SubscriptionMode.ImageAndUpdates:
                result = PIXL_PSOpenMode.OpenMode.ImageAndUpdates;
                break;
            case PIXL.SubscriptionMode.ImageAndScheduledUpdates:
                result = PIXL_PSOpenMode.OpenMode.ImageAndScheduledUpdates;
                break;
        }
        return result;
    }

    /// <summary>
    /// Unknown values map to Combined, the starting result, rather than to the enum's zero value.
    /// </summary>
    internal static PIXL_PSSubDataModel.DataModel ToPixlDataModel(PIXL.SubscriptionDataModel dataModel)
    {
        PIXL_PSSubDataModel.DataModel result = PIXL_PSSubDataModel.DataModel.Combined;
        switch (dataModel)
        {
            case PIXL.SubscriptionDataModel.Combined:
                result = PIXL_PSSubDataModel.DataModel.Combined;
                break;
            case PIXL.SubscriptionDataModel.CalleriaOnly:
                result = PIXL_PSSubDataModel.DataModel.CalleriaOnly;
                break;
            case PIXL.SubscriptionDataModel.CollageOnly:
                result = PIXL_PSSubDataModel.DataModel.CollageOnly;
                break;
            case PIXL.SubscriptionDataModel.TasseOnly:
                result = PIXL_PSSubDataModel.DataModel.TasseOnly;
                break;
        }
        return result;
    }

    /// <summary>
    /// The tree header is two 32-bit words: the head-node pointer at 0 and the element count at 4,
    /// which SwapTrees exchanges. Both are zeroed, and then the node from BuyHeadNode is stored as
    /// the head.
    /// </summary>
    internal static unsafe std.StringSet* InitStringSet(std.StringSet* set)
    {
        *(int*)set = 0;
        *(int*)((byte*)set + 4) = 0;
        *(void**)set = BuyHeadNode((std.TreeValue*)set);
        return set;
    }

    internal static unsafe std.StringSet* InitStringSet(std.StringSet* set, std.StringSet* _Right)
    {
        InitStringTree((std.StringTree*)set, (std.StringTree*)_Right);
        return set;
    }

    /// <summary>
    /// Inserts through InsertNode with false and NilValue. result is filled by InsertNode and
    /// returned, so the call can be chained.
    /// </summary>
    internal static unsafe std.InsertResult* InsertIntoSet(std.StringSet* set, std.InsertResult* result, NativeVectorBuffer* _Val)
    {
        InsertNode((std.StringTree*)set, result, false, _Val, NilValue);
        return result;
    }

    internal static unsafe void FreeTreeHead(std.TreeHeadGuard* guard)
    {
        delete(*(void**)guard);
    }

    internal static unsafe void FreeTreeNodeGuard(std.TreeNodeGuard* guard)
    {
        delete(*(void**)guard);
    }

    internal static unsafe std.StringTree* InitStringTree(std.StringTree* tree, std.StringLess* _Parg, std.TreeAllocator* _Al)
    {
        *(int*)tree = 0;
        *(int*)((byte*)tree + 4) = 0;
        *(void**)tree = BuyHeadNode((std.TreeValue*)tree);
        return tree;
    }

    internal static unsafe std.InsertResult* InsertIntoTree(std.StringTree* tree, std.InsertResult* result, NativeVectorBuffer* _Val)
    {
        InsertNode(tree, result, false, _Val, NilValue);
        return result;
    }

    internal static unsafe std.TreeAllocator* GetTreeAllocator(std.TreeAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe void FreeTreeValue(std.TreeValue* value)
    {
        delete(*(void**)value);
    }

    /// <summary>
    /// Swaps the container bookkeeping through SwapContainers, then exchanges head pointers and
    /// counts, so two trees trade contents without any node being touched.
    /// </summary>
    internal static unsafe void SwapTrees(std.StringTree* tree, std.StringTree* _Right, std.TreeSwapTag tag)
    {
        SwapContainers((std._Container_base0*)tree, (std._Container_base0*)_Right);
        std.TreeNode* head = *(std.TreeNode**)tree;
        *(std.TreeNode**)tree = *(std.TreeNode**)_Right;
        *(std.TreeNode**)_Right = head;
        uint size = *(uint*)((byte*)tree + 4);
        *(uint*)((byte*)tree + 4) = *(uint*)((byte*)_Right + 4);
        *(uint*)((byte*)_Right + 4) = size;
    }

    /// <summary>
    /// Stores the tree's head-node pointer, read from its first slot, into the iterator.
    /// </summary>
    internal static unsafe std.TreeIterator* GetTreeBegin(std.StringTree* tree, std.TreeIterator* iterator)
    {
        *(void**)iterator = *(void**)tree;
        return iterator;
    }

    internal static unsafe std.StringLess* GetTreeComparator(std.StringTree* tree, std.StringLess* comparator)
    {
        return comparator;
    }

    internal static unsafe std.TreeHeadGuard* InitTreeHead(std.TreeHeadGuard* guard, std.StringLess* comparator, std.TreeAllocator* _Al)
    {
        *(int*)guard = 0;
        *(int*)((byte*)guard + 4) = 0;
        *(void**)guard = BuyHeadNode((std.TreeValue*)guard);
        return guard;
    }

    internal static unsafe void FreeNode(std.TreeValue* value, std.TreeNode* _Pnode)
    {
        delete(_Pnode);
    }

    internal static unsafe std.NodeAllocator* GetValueAllocator(std.TreeValue* value, std.NodeAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe std.TreeNode** GetHeadLink(std.StringTree* tree)
    {
        return (std.TreeNode**)(*(void**)tree);
    }

    internal static unsafe std.StringLess* GetGuardComparator(std.TreeHeadGuard* guard, std.StringLess* comparator)
    {
        return comparator;
    }

    internal static unsafe void DestroyGuardComparator(std.TreeHeadGuard* guard, std.StringLess* comparator)
    {
    }

    internal static unsafe std.TreeNodeGuard* InitNodeGuard(std.TreeNodeGuard* guard, std.TreeAllocator* _Al)
    {
        *(int*)guard = 0;
        *(int*)((byte*)guard + 4) = 0;
        *(void**)guard = BuyHeadNode((std.TreeValue*)guard);
        return guard;
    }

    internal static unsafe std.NodeAllocator* SelectNodeAllocator(std.NodeAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe void DeallocateNode(std.NodeAllocator* allocator, std.TreeNode* _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Node layout: left link at 0, parent at 4, right at 8, color byte at 12, is-nil byte at 13,
    /// string value from 16. That totals 40 bytes, the size the node allocators multiply by.
    /// </summary>
    internal static unsafe std.TreeNode** GetLeftLink(std.TreeNode* _Pnode)
    {
        return (std.TreeNode**)_Pnode;
    }

    internal static unsafe std.TreeNode** GetParentLink(std.TreeNode* _Pnode)
    {
        return (std.TreeNode**)((byte*)_Pnode + 4);
    }

    internal static unsafe std.TreeNode** GetRightLink(std.TreeNode* _Pnode)
    {
        return (std.TreeNode**)((byte*)_Pnode + 8);
    }

    internal static unsafe std.TreeIterator* InitTreeIterator(std.TreeIterator* iterator, std.TreeNode* _Pnode, std.ContainerProxy* _Plist)
    {
        *(std.TreeNode**)iterator = _Pnode;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(std.TreeIterator* iterator, std.TreeIterator* _Right)
    {
        return *(void**)iterator == *(void**)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEquals(std.TreeIterator* iterator, std.TreeIterator* _Right)
    {
        return *(void**)iterator != *(void**)_Right;
    }

    /// <summary>
    /// Frees a subtree by recursing into each right child and walking left links in a loop, so
    /// recursion depth follows right links only. Each real node's string at offset 16 is released
    /// with TidyString(true) before delete. A node whose is-nil byte at offset 13 is non-zero stops
    /// the walk, so nil nodes are never freed here.
    /// </summary>
    internal static unsafe void EraseSubtree(std.StringTree* tree, std.TreeNode* _Rootnode)
    {
        std.TreeNode* next = _Rootnode;
        if (*(sbyte*)((byte*)_Rootnode + 13) == 0)
        {
            do
            {
                EraseSubtree(tree, *(std.TreeNode**)((byte*)next + 8));
                next = *(std.TreeNode**)next;
                TidyString((NativeVectorBuffer*)((byte*)_Rootnode + 16), true, 0u);
                delete(_Rootnode);
                _Rootnode = next;
            }
            while (*(sbyte*)((byte*)next + 13) == 0);
        }
    }

    /// <summary>
    /// The head node's right slot at offset 8 serves as the rightmost link, and its parent slot at
    /// offset 4 serves as the root link in GetRootLink.
    /// </summary>
    internal static unsafe std.TreeNode** GetRightmostLink(std.StringTree* tree)
    {
        return (std.TreeNode**)((byte*)(*(void**)tree) + 8);
    }

    internal static unsafe std.TreeNode** GetRootLink(std.StringTree* tree)
    {
        return (std.TreeNode**)((byte*)(*(void**)tree) + 4);
    }

    internal static unsafe std.TreeValue* InitTreeValue(std.TreeValue* value, std.TreeAllocator* allocator)
    {
        *(int*)value = 0;
        *(int*)((byte*)value + 4) = 0;
        *(void**)value = BuyHeadNode(value);
        return value;
    }

    internal static unsafe std.NodeTraits* SelectNodeTraits(std.NodeTraits* traits)
    {
        return traits;
    }

    internal static unsafe void DeallocateTraitsNode(std.NodeTraits* traits, std.TreeNode* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static unsafe sbyte* GetNodeColor(std.TreeNode* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 12);
    }

    internal static unsafe sbyte* GetNodeIsNil(std.TreeNode* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 13);
    }

    internal static unsafe NativeVectorBuffer* GetNodeValue(std.TreeNode* _Pnode)
    {
        return (NativeVectorBuffer*)((byte*)_Pnode + 16);
    }

    /// <summary>
    /// Advances the iterator in place through AdvanceNode and returns the same iterator.
    /// </summary>
    internal static unsafe std.TreeIterator* ClearNodeMap(std.TreeIterator* iterator)
    {
        AdvanceNode((std.TreeConstIterator*)iterator);
        return iterator;
    }

    internal static unsafe std.TreeConstIterator* InitConstTreeIterator(std.TreeConstIterator* iterator, std.TreeNode* _Pnode, std.ContainerProxy* _Plist)
    {
        *(std.TreeNode**)iterator = _Pnode;
        return iterator;
    }

    internal static unsafe std.TreeNode* GetIteratorNode(std.TreeConstIterator* iterator)
    {
        return *(std.TreeNode**)iterator;
    }

    internal static unsafe std.ContainerProxy* InitContainerProxy(std.ContainerProxy* proxy)
    {
        *(int*)proxy = 0;
        *(int*)((byte*)proxy + 4) = 0;
        return proxy;
    }

    /// <summary>
    /// Allocates _Count nodes of 40 bytes. 107374182 is the largest count whose product with 40
    /// fits in 32 bits (107374182 × 40 = 4294967280), so larger counts go straight to
    /// AbortOnAllocFailure instead of wrapping. Example: 3 nodes request 120 bytes, and 0 returns
    /// null without a call.
    /// </summary>
    internal static unsafe std.TreeNode* AllocateNodes(std.NodeAllocator* allocator, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0u)
        {
            if (107374182u < _Count || (ptr = @new(_Count * 40u)) == null)
            {
                AbortOnAllocFailure();
                return null;
            }
        }
        return (std.TreeNode*)ptr;
    }

    internal static unsafe std.TreeNode* AllocateTraitsNodes(std.NodeTraits* traits, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0u)
        {
            if (107374182u < _Count || (ptr = @new(_Count * 40u)) == null)
            {
                AbortOnAllocFailure();
                return null;
            }
        }
        return (std.TreeNode*)ptr;
    }

    internal static unsafe std.StringSet* ForwardStringSet(std.StringSet* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.TreeAllocator* ConvertTreeAllocator(std.TreeAllocator* allocator, std.NodeTraits* traits)
    {
        return allocator;
    }

    internal static unsafe std.StringTree* ForwardStringTree(std.StringTree* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void SwapNodes(std.TreeNode** _Left, std.TreeNode** _Right)
    {
        std.TreeNode* ptr = *_Left;
        *_Left = *_Right;
        *_Right = ptr;
    }

    internal static unsafe void SwapSizes(uint* _Left, uint* _Right)
    {
        uint num = *_Left;
        *_Left = *_Right;
        *_Right = num;
    }

    internal static unsafe std.TreeNode** ForwardNodeLink(std.TreeNode** _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroyNodeLink(std.NodeAllocator* allocator, std.TreeNode** _Ptr)
    {
    }

    internal static unsafe void SwapChars(sbyte* _Left, sbyte* _Right)
    {
        sbyte b = *_Left;
        *_Left = *_Right;
        *_Right = b;
    }

    internal static unsafe void DestroyNodeString(std.NodeAllocator* allocator, NativeVectorBuffer* _Ptr)
    {
        TidyString(_Ptr, true, 0u);
    }

    internal static unsafe void ConstructNodeLink(std.NodeAllocator* allocator, std.TreeNode** _Ptr, std.TreeNode** value)
    {
        std.TreeNode** where = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *value;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(where, _Ptr);
            }
        }
    }

    internal static unsafe std.TreeNode* AllocateNodeBlock(uint _Count, std.TreeNode* hint)
    {
        void* ptr = null;
        if (_Count != 0u)
        {
            if (107374182u < _Count || (ptr = @new(_Count * 40u)) == null)
            {
                AbortOnAllocFailure();
                return null;
            }
        }
        return (std.TreeNode*)ptr;
    }

    internal static unsafe void ConstructNil(std.StringTree* tree, std._Nil nil)
    {
    }

    internal static unsafe NativeVectorBuffer* GetKey(std.StringTree* tree, NativeVectorBuffer* _Val)
    {
        return _Val;
    }

    internal static unsafe NativeVectorBuffer* GetNodeKey(std.StringTree* tree, std.TreeNode* _Pnode)
    {
        return (NativeVectorBuffer*)((byte*)_Pnode + 16);
    }

    /// <summary>
    /// Set ordering: true when _Left sorts before _Right; the comparator object itself is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareKeys(std.StringLess* comparator, NativeVectorBuffer* _Left, NativeVectorBuffer* _Right)
    {
        return IsStringLess(_Left, _Right);
    }

    internal static unsafe std.TreeIterator* RetreatIterator(std.TreeIterator* iterator)
    {
        RetreatNode((std.TreeConstIterator*)iterator);
        return iterator;
    }

    internal static unsafe NativeVectorBuffer* ForwardKey(NativeVectorBuffer* _Val)
    {
        return _Val;
    }

    internal static unsafe void SwapNodeLinks(std.TreeNode** _Left, std.TreeNode** _Right)
    {
        std.TreeNode* ptr = *_Left;
        *_Left = *_Right;
        *_Right = ptr;
    }

    internal static unsafe uint* ForwardSize(uint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ReleaseTraitsNodeLink(std.NodeTraits* _Al, std.TreeNode** _Ptr)
    {
    }

    internal static unsafe sbyte* ForwardCharArg(sbyte* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyTraitsNodeString(std.NodeTraits* _Al, NativeVectorBuffer* _Ptr)
    {
        TidyString(_Ptr, true, 0u);
    }

    internal static unsafe std.TreeNode** ForwardNodeLinkArg(std.TreeNode** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructTraitsNodeLink(std.NodeTraits* _Al, std.TreeNode** _Ptr, std.TreeNode** value)
    {
        std.TreeNode** where = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *value;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(where, _Ptr);
            }
        }
    }

    /// <summary>
    /// Takes _Right's characters from the heap pointer or the inline buffer by the capacity-16
    /// rule, and compares all of _Left against them with CompareStrings. A negative result means
    /// _Left sorts first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsStringLess(NativeVectorBuffer* _Left, NativeVectorBuffer* _Right)
    {
        sbyte* chars;
        uint count = *(uint*)((byte*)_Right + 16);
        if (16u <= *(uint*)((byte*)_Right + 20))
        {
            chars = *(sbyte**)_Right;
        }
        else
        {
            chars = (sbyte*)_Right;
        }
        return CompareStrings(_Left, 0u, *(uint*)((byte*)_Left + 16), chars, count) < 0;
    }

    /// <summary>
    /// The same 107374182 limit used by the node allocators; each node-size query below reports it.
    /// </summary>
    internal static unsafe uint GetTreeMaxSize(std.StringTree* tree)
    {
        return 107374182u;
    }

    internal static unsafe uint GetNodeAllocatorMaxSize(std.NodeAllocator* allocator)
    {
        return 107374182u;
    }

    internal static unsafe uint GetNodeTraitsMaxSize(std.NodeTraits* _Al)
    {
        return 107374182u;
    }

    internal static unsafe uint GetNodeTraitsLimit(std.NodeTraits* traits)
    {
        return 107374182u;
    }

    /// <summary>
    /// Passes the tree pointer to BuyNode as the node guard; the nil tag is not used.
    /// </summary>
    internal static unsafe std.TreeNode* CreateNode(std.StringTree* tree, std._Nil nil, NativeVectorBuffer* _Val)
    {
        return BuyNode((std.TreeNodeGuard*)tree, _Val);
    }

    internal static unsafe std.TreeIterator* ForwardIterator(std.TreeIterator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* ForwardFlag(bool* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.TreeIterator* MoveIterator(std.TreeIterator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.TreeNode** MoveNodeLink(std.TreeNode** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyTraitsNodeLink(std.NodeTraits* traits, std.TreeNode** _Ptr)
    {
    }

    internal static unsafe void ReleaseTraitsNodeString(std.NodeTraits* traits, NativeVectorBuffer* _Ptr)
    {
        TidyString(_Ptr, true, 0u);
    }

    internal static unsafe void InitTraitsNodeLink(std.NodeTraits* traits, std.TreeNode** _Ptr, std.TreeNode** value)
    {
        std.TreeNode** where = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *value;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(where, _Ptr);
            }
        }
    }

    /// <summary>
    /// Always releases the contents with TidyString(true); bit 0 of flags also frees the string
    /// object itself.
    /// </summary>
    internal static unsafe void* DeleteString(NativeVectorBuffer* str, uint flags)
    {
        TidyString(str, true, 0u);
        if ((flags & 1u) != 0u)
        {
            delete(str);
        }
        return str;
    }

    internal static unsafe void FreeGuardedNode(std.TreeNodeGuard* guard, std.TreeNode* _Pnode)
    {
        delete(_Pnode);
    }

    /// <summary>
    /// Builds an empty string at _Ptr and moves value into it, leaving value empty. A null _Ptr
    /// skips the whole step, and the finally's placement delete is empty.
    /// </summary>
    internal static unsafe void ConstructNodeString(std.NodeAllocator* allocator, NativeVectorBuffer* _Ptr, NativeVectorBuffer* value)
    {
        NativeVectorBuffer* where = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)((byte*)_Ptr + 16) = 0;
                *(int*)((byte*)_Ptr + 20) = 0;
                TidyString(_Ptr, false, 0u);
                MoveString(_Ptr, value);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(where, _Ptr);
            }
        }
    }

    internal static unsafe void ConstructTraitsNodeString(std.NodeTraits* _Al, NativeVectorBuffer* _Ptr, NativeVectorBuffer* value)
    {
        NativeVectorBuffer* where = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)((byte*)_Ptr + 16) = 0;
                *(int*)((byte*)_Ptr + 20) = 0;
                TidyString(_Ptr, false, 0u);
                MoveString(_Ptr, value);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(where, _Ptr);
            }
        }
    }

    internal static unsafe void InitTraitsNodeString(std.NodeTraits* traits, NativeVectorBuffer* _Ptr, NativeVectorBuffer* value)
    {
        NativeVectorBuffer* where = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)((byte*)_Ptr + 16) = 0;
                *(int*)((byte*)_Ptr + 20) = 0;
                TidyString(_Ptr, false, 0u);
                MoveString(_Ptr, value);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(where, _Ptr);
            }
        }
    }

    /// <summary>
    /// Compares _Count bytes as unsigned values and returns -1, 0 or 1. The loop runs only while
    /// left &gt;= right: a smaller left byte leaves the loop with -1, a larger one returns 1, and
    /// equal bytes continue to the last. Example: "abd" against "abc" with count 3 matches a and b,
    /// then d &gt; c gives 1. Count 0 gives 0.
    /// </summary>
    internal static unsafe int CompareChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        if (_Count == 0u)
        {
            return 0;
        }
        uint remaining = _Count;
        sbyte* second = _First2;
        byte left = *(byte*)_First1;
        byte right = *(byte*)_First2;
        if (left >= right)
        {
            // offset lets the single pointer second address both inputs; the left byte is read at
            // second + offset.
            int offset = (int)(_First1 - _First2);
            do
            {
                if (left > right)
                {
                    return 1;
                }
                if (remaining == 1u)
                {
                    return 0;
                }
                remaining--;
                second++;
                left = *(byte*)(second + offset);
                right = *(byte*)second;
            }
            while (left >= right);
        }
        return -1;
    }

    /// <summary>
    /// Three-way comparison of both whole strings, picking _Right's characters with the same
    /// inline-or-heap rule as IsStringLess.
    /// </summary>
    internal static unsafe int CompareStrings(NativeVectorBuffer* str, NativeVectorBuffer* _Right)
    {
        sbyte* chars;
        uint count = *(uint*)((byte*)_Right + 16);
        if (16u <= *(uint*)((byte*)_Right + 20))
        {
            chars = *(sbyte**)_Right;
        }
        else
        {
            chars = (sbyte*)_Right;
        }
        return CompareStrings(str, 0u, *(uint*)((byte*)str + 16), chars, count);
    }

    internal static unsafe void AdoptIterator(std._Iterator_base0* iterator, void* parent)
    {
    }

    internal static unsafe NativeVectorBuffer* MoveStringArg(NativeVectorBuffer* _Val)
    {
        return _Val;
    }

    internal static double hypot(double x, double y)
    {
        return _hypot(x, y);
    }

    [SpecialName]
    internal static unsafe std.exception_ptr* AssignExceptionPtr(std.exception_ptr* target, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(target, _Rhs);
        return target;
    }

    /// <summary>
    /// A null parent leaves the iterator unchanged; otherwise the parent's first word is copied
    /// into the iterator.
    /// </summary>
    internal static unsafe void AdoptContainer(std._Iterator_base12* iterator, std._Container_base12* _Parent)
    {
        if (_Parent != null)
        {
            *(void**)iterator = *(void**)_Parent;
        }
    }

    [SpecialName]
    internal static unsafe std.NullPtrType* AssignNullPtr(std.NullPtrType* target, std.NullPtrType* source)
    {
        return target;
    }

    internal static unsafe void DestroyRuntimeError(std.runtime_error* error)
    {
        DestroyException((std.exception*)error);
    }

    /// <summary>
    /// Compares category addresses, not contents.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CategoryEquals(std.error_category* category, std.error_category* _Right)
    {
        return category == _Right;
    }

    /// <summary>
    /// error_code and error_condition share one layout: the int value at 0 and the category pointer
    /// at 4.
    /// </summary>
    internal static unsafe int GetErrorValue(std.error_code* code)
    {
        return *(int*)code;
    }

    internal static unsafe std.error_category* GetErrorCategory(std.error_code* code)
    {
        return *(std.error_category**)((byte*)code + 4);
    }

    internal static unsafe std.error_condition* InitErrorCondition(std.error_condition* condition, int _Val, std.error_category* _Cat)
    {
        *(int*)condition = _Val;
        *(std.error_category**)((byte*)condition + 4) = _Cat;
        return condition;
    }

    internal static unsafe int GetConditionValue(std.error_condition* condition)
    {
        return *(int*)condition;
    }

    internal static unsafe std.error_category* GetConditionCategory(std.error_condition* condition)
    {
        return *(std.error_category**)((byte*)condition + 4);
    }

    /// <summary>
    /// Equal only when both the category pointer and the value match: (5, catA) against (5, catB)
    /// is false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConditionEquals(std.error_condition* condition, std.error_condition* _Right)
    {
        return *(std.error_category**)((byte*)condition + 4) == *(std.error_category**)((byte*)_Right + 4) && *(int*)condition == *(int*)_Right;
    }

    /// <summary>
    /// Pairs _Errval with the category the method is called on.
    /// </summary>
    internal static unsafe std.error_condition* MakeDefaultCondition(std.error_category* category, std.error_condition* condition, int _Errval)
    {
        *(int*)condition = _Errval;
        *(std.error_category**)((byte*)condition + 4) = category;
        return condition;
    }

    /// <summary>
    /// True when _Code has exactly this category and the value _Errval.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEquivalentCode(std.error_category* category, std.error_code* _Code, int _Errval)
    {
        return category == *(std.error_category**)((byte*)_Code + 4) && *(int*)_Code == _Errval;
    }

    internal static unsafe void DestroySystemErrorBase(std._System_error* error)
    {
        DestroyException((std.exception*)error);
    }

    internal static unsafe void DestroySystemError(std.system_error* error)
    {
        DestroyException((std.exception*)error);
    }

    internal static unsafe void DestroyIosFailure(std.ios_base.failure* failure)
    {
        DestroyException((std.exception*)failure);
    }

    internal static unsafe std._Ignore* InitIgnore(std._Ignore* ignore)
    {
        return ignore;
    }

    [SpecialName]
    internal static unsafe std.ExceptionRef* AssignExceptionRef(std.ExceptionRef* target, std.ExceptionRef* source)
    {
        return target;
    }

    /// <summary>
    /// Copies the single 32-bit word that makes up the load factor.
    /// </summary>
    [SpecialName]
    internal static unsafe ITH_LoadFactor* AssignLoadFactor(ITH_LoadFactor* target, ITH_LoadFactor* source)
    {
        uint num = *(uint*)source;
        *(uint*)target = num;
        return target;
    }

    /// <summary>
    /// Copy-construct: starts empty like InitString(str), then assigns from _Right at position 0
    /// with uint.MaxValue as the count, the largest possible request.
    /// </summary>
    [SpecialName]
    internal static unsafe NativeVectorBuffer* InitString(NativeVectorBuffer* str, NativeVectorBuffer* _Right)
    {
        *(int*)((byte*)str + 16) = 0;
        *(int*)((byte*)str + 20) = 0;
        TidyString(str, false, 0u);
        AssignString(str, _Right, 0u, uint.MaxValue);
        return str;
    }

    internal static unsafe std.StringAllocator* SelectOtherStringAllocator(std.StringAllocator* allocator, std.StringAllocator* other)
    {
        return other;
    }

    internal static unsafe std.StringAllocator* SelectStringAllocator(std.StringAllocator* allocator, std.CharAllocator* _Right)
    {
        return allocator;
    }

    internal static unsafe std.CharAllocator* CopyCharAllocator(std.CharAllocator* allocator, std.CharAllocator* _Al)
    {
        return allocator;
    }

    internal static unsafe std.CharAllocator* SelectOtherCharAllocator(std.CharAllocator* allocator, std.CharAllocator* other)
    {
        return other;
    }

    [SpecialName]
    internal static unsafe std.CharAllocator* SelectCharAllocator(std.CharAllocator* allocator, std.CharAllocator* other)
    {
        return allocator;
    }

    [SpecialName]
    internal static unsafe std.InputStream* AssignInputStream(std.InputStream* target, std.InputStream* source)
    {
        return target;
    }

    /// <summary>
    /// Fills the native table with ten function pointers in a fixed slot order: rows, columns,
    /// column-for-fact, fact-for-column, column type, status, real, integer, string, timestamp. The
    /// native table's slot order must match. Only raw pointers are copied, so their targets must
    /// stay valid for as long as native code may call them.
    /// </summary>
    internal static unsafe void CopyTsiTable(TSI6.TSI_ITABLE tsiTable, _TSI_ITABLE* pTsiNativeTable)
    {
        *(void**)pTsiNativeTable = tsiTable.TableUnmanaged.GetRows.ToPointer();
        *((void**)pTsiNativeTable + 1) = tsiTable.TableUnmanaged.GetColumns.ToPointer();
        *((void**)pTsiNativeTable + 2) = tsiTable.TableUnmanaged.GetColumnForFact.ToPointer();
        *((void**)pTsiNativeTable + 3) = tsiTable.TableUnmanaged.GetFactForColumn.ToPointer();
        *((void**)pTsiNativeTable + 4) = tsiTable.TableUnmanaged.GetTypeForColumn.ToPointer();
        *((void**)pTsiNativeTable + 5) = tsiTable.TableUnmanaged.GetStatus.ToPointer();
        *((void**)pTsiNativeTable + 6) = tsiTable.TableUnmanaged.GetReal.ToPointer();
        *((void**)pTsiNativeTable + 7) = tsiTable.TableUnmanaged.GetInteger.ToPointer();
        *((void**)pTsiNativeTable + 8) = tsiTable.TableUnmanaged.GetString.ToPointer();
        *((void**)pTsiNativeTable + 9) = tsiTable.TableUnmanaged.GetTimestamp.ToPointer();
    }

    /// <summary>
    /// Clamp(15, 0, 10) is 10 and Clamp(-3, 0, 10) is 0. When minValue exceeds maxValue, maxValue
    /// wins because Min is applied last.
    /// </summary>
    internal static int Clamp(int value, int minValue, int maxValue)
    {
        return Math.Min(maxValue, Math.Max(value, minValue));
    }

    /// <summary>
    /// uint.MaxValue in __native_dllmain_reason means no reason has been recorded. The values 1 and
    /// 0 are DLL_PROCESS_ATTACH and DLL_PROCESS_DETACH.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasDllMainReason()
    {
        return __native_dllmain_reason != uint.MaxValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsProcessAttachReason()
    {
        return __native_dllmain_reason == 1u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsProcessDetachReason()
    {
        return __native_dllmain_reason == 0u;
    }

    /// <summary>
    /// True when no reason is recorded, or when the reason is anything other than attach (1) or
    /// detach (0).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOtherDllMainReason()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    internal static void ThrowNestedLoadError(Exception innerException, Exception nestedException)
    {
        throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadError(string errorMessage)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadError(string errorMessage, Exception innerException)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterUninitializer(EventHandler handler)
    {
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads the native GUID field by field: 32-bit Data1 at 0, 16-bit Data2 and Data3 at 4 and 6,
    /// then eight single bytes at 8 to 15, in the Guid constructor's argument order.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Guid ToManagedGuid(_GUID* guid)
    {
        Guid result = new Guid(*(uint*)guid, *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));
        return result;
    }

    [SecuritySafeCritical]
    internal static unsafe int KeepModuleAlive(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStartupPending()
    {
        // Pending when process initialization is due and process attach has not run, or when
        // domain initialization is due, domain attach has not run, and the native startup state is
        // still uninitialized.
        return (IsProcessInitPending() && !ProcessAttachDone) || (IsDomainInitPending() && !DomainAttachDone && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsShutdownComplete()
    {
        return ShutdownCompleted;
    }

    internal static void ResetUnloadEventCount()
    {
        UnloadEventCount = 0;
    }

    internal static void ResetExitState()
    {
        ShutdownStarted = 0;
    }

    internal static void ResetRegistered()
    {
        IsRegistered = false;
    }

    internal static void ResetLoadState()
    {
        LoadState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetRegisterState()
    {
        RegisterState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetInitState()
    {
        InitState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetLockState()
    {
        LockState = CrtImplementationDetails.Progress.State.NotStarted;
    }

    /// <summary>
    /// The message is recorded before InitializeDefaultAppDomain runs. A failure handler that reads
    /// GetStringHandleTarget, as RunManagedInit's catch does, then reports whichever stage last set
    /// the text.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void RunDefaultDomainInit(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        SetStringHandleTarget((StringRoot*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultAppDomain();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        // Same stage-message rule as RunDefaultDomainInit, set just before OnAppDomainUnload is
        // registered as an uninitializer.
        SetStringHandleTarget((StringRoot*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUninitializer(new EventHandler(OnAppDomainUnload));
    }

    [SecurityCritical]
    internal static void InvokeAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callback, then clears the attach flags. _cexit runs only if the native CRT was
    /// initialized, after which the startup state returns to uninitialized, so a second call skips
    /// _cexit. Always returns 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int OnProcessExit(void* cookie)
    {
        _exit_callback();
        ProcessAttachDone = false;
        if (NativeCrtInitialized)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            NativeCrtInitialized = false;
        }
        DomainAttachDone = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [PrePrepareMethod]
    internal static void OnAppDomainUnload(object source, EventArgs arguments)
    {
        // Both conditions must hold: unload events are counted, and this caller is the one that
        // flips ShutdownStarted from 0. Concurrent or repeated unloads therefore decrement
        // DomainCount only once.
        if (UnloadEventCount != 0 && Interlocked.Exchange(ref ShutdownStarted, 1) == 0)
        {
            // The domain that takes DomainCount to 0 also tears down the default domain after its
            // own exit callbacks; earlier domains run only their callbacks.
            bool lastDomain = Interlocked.Decrement(ref DomainCount) == 0;
            InvokeAppExitCallback();
            if (lastDomain)
            {
                UninitializeDefaultDomain();
            }
        }
    }

    /// <summary>
    /// Undoes the DomainCount increment from RunManagedInit after a failed load. Any exception
    /// raised during this cleanup is thrown as a nested load error that carries both the original
    /// failure and the new one.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void CleanupAfterLoadFailure(CrtImplementationDetails.LanguageSupport* languageSupport, Exception innerException)
    {
        try
        {
            bool lastDomain = Interlocked.Decrement(ref DomainCount) == 0;
            InvokeAppExitCallback();
            if (lastDomain)
            {
                UninitializeDefaultDomain();
            }
        }
        catch (Exception ex)
        {
            ThrowNestedLoadError(innerException, ex);
        }
        catch
        {
            ThrowNestedLoadError(innerException, null);
        }
    }

    [SecurityCritical]
    internal static unsafe CrtImplementationDetails.LanguageSupport* InitLanguageSupport(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        // Stores a string-target GCHandle in the first slot of the language support object; the
        // Set/Get string handle helpers keep the current stage's failure message there.
        AllocStringHandle((StringRoot*)languageSupport);
        return languageSupport;
    }

    [SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        FreeStringHandle((StringRoot*)languageSupport);
    }

    /// <summary>
    /// Sets the generic failure text, counts this domain, then runs InitializeLanguageSupport. Any
    /// exception, managed or not, ends as a ModuleLoadException carrying the last recorded stage
    /// message, after cleanup when the count was raised.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void RunManagedInit(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetStringHandleTarget((StringRoot*)languageSupport, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // Running the increment inside a finally under PrepareConstrainedRegions keeps a
                // thread abort from cutting it short, so flag is true exactly when DomainCount was
                // raised.
                Interlocked.Increment(ref DomainCount);
                flag = true;
            }
            InitializeLanguageSupport(languageSupport);
        }
        catch (Exception ex)
        {
            // Cleanup runs only when the count was actually raised, so DomainCount is never
            // decremented without a matching increment.
            if (flag)
            {
                CleanupAfterLoadFailure(languageSupport, ex);
            }
            ThrowModuleLoadError(GetStringHandleTarget((StringRoot*)languageSupport), ex);
        }
        catch
        {
            if (flag)
            {
                CleanupAfterLoadFailure(languageSupport, null);
            }
            ThrowModuleLoadError(GetStringHandleTarget((StringRoot*)languageSupport), null);
        }
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe StringRoot* AllocStringHandle(StringRoot* root)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(void**)root = handle.ToPointer();
        return root;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeStringHandle(StringRoot* root)
    {
        IntPtr handle = new IntPtr(*(void**)root);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Free();
        *(void**)root = null;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe StringRoot* SetStringHandleTarget(StringRoot* root, string target)
    {
        IntPtr handle = new IntPtr(*(void**)root);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Target = target;
        return root;
    }

    [SecuritySafeCritical]
    internal static unsafe string GetStringHandleTarget(StringRoot* root)
    {
        IntPtr handle = new IntPtr(*(void**)root);
        GCHandle gcHandle = (GCHandle)handle;
        return (string)gcHandle.Target;
    }

    /// <summary>
    /// Returns the handle stored in ManagedValueHandle as a boxed GCHandle, or null when the slot
    /// is empty.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe System.ValueType GetManagedValue()
    {
        if (ManagedValueHandle != null)
        {
            IntPtr handle = new IntPtr(ManagedValueHandle);
            return GCHandle.FromIntPtr(handle);
        }
        return null;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void SetManagedValue(object value)
    {
        ManagedValueHandle = null;
        StoreManagedValue(value);
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLockObject()
    {
        return GetLockObject() != null;
    }

    /// <summary>
    /// Nesting example: two Enter calls take InitDepth to 2, and the lock object is released only
    /// when the second Exit brings it back to 0. The first Enter with no lock object present
    /// creates one and resets the depth before counting.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterInitScope()
    {
        if (!HasLockObject())
        {
            SetManagedValue(new object());
            InitDepth = 0;
        }
        InitDepth++;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitInitScope()
    {
        InitDepth--;
        if (InitDepth == 0)
        {
            ReleaseLockObject();
        }
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterManagedLock()
    {
        Monitor.Enter(GetLockObject());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitManagedLock()
    {
        Monitor.Exit(GetLockObject());
    }

    /// <summary>
    /// Enters the monitor only if a lock object exists and reports whether it did. Pair each true
    /// result with TryExitManagedLock, as _atexit_helper does in its finally.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterManagedLock()
    {
        bool result = false;
        if (HasLockObject())
        {
            EnterManagedLock();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitManagedLock()
    {
        bool result = false;
        if (HasLockObject())
        {
            ExitManagedLock();
            result = true;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnterScopeAndCheck()
    {
        EnterInitScope();
        return HasLockObject();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void LeaveInitScope()
    {
        ExitInitScope();
    }

    /// <summary>
    /// Appends func to an exit list described by a size in slots and encoded begin and end
    /// pointers, all passed by address. A null func, or no lock object to enter, returns -1 at
    /// once. It returns 0 only when func was stored; an out-of-memory failure leaves the list
    /// unchanged and returns -1 after the lock is released.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        delegate*<void> registered = null;
        if (func == null)
        {
            return -1;
        }
        if (TryEnterManagedLock())
        {
            try
            {
                try
                {
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    int used = (int)((byte*)end - (byte*)begin);
                    // Grows only when the used entries have reached the slot count. With size 32,
                    // 31 used entries (124 bytes) still fit, while 32 used (128 bytes) trigger
                    // growth.
                    if (*__pexit_list_size - 1u < (uint)used >> 2)
                    {
                        try
                        {
                            // The new byte size is the current bytes plus up to 2048 more, and the
                            // slot count grows by up to 512. Size 32 becomes 256 bytes and 64
                            // slots; size 1024 becomes 6144 bytes and 1536 slots, so bytes and
                            // slots stay in step.
                            uint grow = *__pexit_list_size * 4u;
                            uint extra = (grow < 2048u) ? grow : 2048u;
                            IntPtr newSize = new IntPtr((int)(grow + extra));
                            IntPtr newBlock = Marshal.ReAllocHGlobal(new IntPtr(begin), newSize);
                            end = (delegate*<void>*)((byte*)newBlock.ToPointer() + used);
                            begin = (delegate*<void>*)newBlock.ToPointer();
                            uint size = *__pexit_list_size;
                            uint added = (512u < size) ? 512u : size;
                            *__pexit_list_size = size + added;
                        }
                        catch (OutOfMemoryException)
                        {
                            // Fallback after a failed large grow: four more slots (size × 4 + 16
                            // bytes). If this also fails, the outer catch leaves registered null
                            // and the pointers unchanged.
                            IntPtr newSize = new IntPtr((int)(*__pexit_list_size * 4u + 16u));
                            IntPtr newBlock = Marshal.ReAllocHGlobal(new IntPtr(begin), newSize);
                            end = (delegate*<void>*)((byte*)newBlock.ToPointer() + ((byte*)end - (byte*)begin));
                            begin = (delegate*<void>*)newBlock.ToPointer();
                            *__pexit_list_size += 4u;
                        }
                    }
                    *end = func;
                    // After storing, both pointers are re-encoded and written back, so the next
                    // caller's DecodePointer sees the updated list.
                    end++;
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer(end);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                TryExitManagedLock();
            }
            // registered is set only after func is in the list, so it tells success apart from a
            // swallowed allocation failure.
            if (registered != null)
            {
                return 0;
            }
        }
        return -1;
    }

    /// <summary>
    /// Creates the list with room for 32 four-byte entries (128 bytes), with begin equal to end for
    /// an empty list. Returns 1 only when the scope check found a lock object; otherwise 0 and no
    /// list.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        int result = 0;
        if (EnterScopeAndCheck())
        {
            IntPtr block = Marshal.AllocHGlobal(128);
            ExitListBegin = (delegate*<void>*)EncodePointer(block.ToPointer());
            ExitListEnd = ExitListBegin;
            ExitListSize = 32u;
            result = 1;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        // Same setup for the per-domain list, but the method returns 1 whether or not the scope
        // check passed.
        if (EnterScopeAndCheck())
        {
            IntPtr block = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the incoming value as a metadata method token for this module, resolves it to a
    /// method handle, and returns the runtime's native entry point for that method.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle module = GetThisModuleHandle();
        RuntimeMethodHandle method = module.ResolveMethodHandle((int)(void*)methodToken);
        IntPtr function = method.GetFunctionPointer();
        return (delegate*<void*>)function.ToPointer();
    }
}
