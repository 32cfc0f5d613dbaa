// STAND-IN, not the real thing: the Microsoft C++ runtime functions (CRT, STL, msclr, C++ exception support, the Win32
// calls of the CRT) that Module1 calls, written over .NET. Memory comes from NativeMemory; @new gives twice the
// size asked for, because Module1 computes its sizes for 32-bit pointers and this process has 64-bit ones.
// The C++ exception machinery, RTTI and std::set (whose tree nodes are laid out for 32-bit pointers) have no .NET
// counterpart: nothing in the wrappers reaches them, and they throw PlatformNotSupportedException if anything does.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

internal static partial class Module1
{
    private const string NoCppExceptions = "C++ exception handling and RTTI are native MSVC machinery; the managed wrappers do not use them.";
    private const string NoStringSet = "std::set<std::string> lays its tree nodes out for 32-bit pointers; the managed wrappers do not use it.";

    #region CRT state

    internal enum __enative_startup_state
    {
        __uninitialized,
        __initializing,
        __initialized
    }

    /// <summary>No DllMain runs under .NET: the reason stays "none".</summary>
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static int DomainCount;
    internal static bool ProcessAttachDone;
    internal static bool DomainAttachDone;
    internal static bool NativeCrtInitialized;
    internal static bool ShutdownCompleted;
    internal static unsafe delegate*<void>* ExitListBegin;
    internal static unsafe delegate*<void>* ExitListEnd;
    internal static uint ExitListSize;

    #endregion

    #region Memory

    internal static unsafe partial void* @new(uint size)
    {
        return NativeMemory.AllocZeroed((nuint)size * 2);
    }

    internal static unsafe partial void delete(void* block)
    {
        NativeMemory.Free(block);
    }

    internal static unsafe partial void* AllocateRaw(uint size)
    {
        return NativeMemory.Alloc(size);
    }

    internal static unsafe partial void FreeRaw(void* block)
    {
        NativeMemory.Free(block);
    }

    internal static partial void AbortOnAllocFailure()
    {
        throw new OutOfMemoryException();
    }

    internal static unsafe partial void* memmove(void* destination, void* source, uint count)
    {
        Buffer.MemoryCopy(source, destination, count, count);
        return destination;
    }

    #endregion

    #region Win32 and C library

    public static unsafe partial void* DecodePointer(void* Ptr)
    {
        return Ptr;
    }

    public static unsafe partial void* EncodePointer(void* Ptr)
    {
        return Ptr;
    }

    /// <summary>The code page is the thread's ANSI code page, which is UTF-8 here.</summary>
    internal static unsafe partial int MultiByteToWideChar(uint codePage, uint flags, sbyte* source, int sourceLength, char* destination, int destinationLength)
    {
        if (destination == null || destinationLength == 0)
        {
            return Encoding.UTF8.GetCharCount((byte*)source, sourceLength);
        }
        return Encoding.UTF8.GetChars((byte*)source, sourceLength, destination, destinationLength);
    }

    internal static unsafe partial int WideCharToMultiByte(uint codePage, uint flags, char* source, int sourceLength, sbyte* destination, int destinationLength, sbyte* defaultChar, int* usedDefaultChar)
    {
        if (usedDefaultChar != null)
        {
            *usedDefaultChar = 0;
        }
        if (destination == null || destinationLength == 0)
        {
            return Encoding.UTF8.GetByteCount(source, sourceLength);
        }
        return Encoding.UTF8.GetBytes(source, sourceLength, (byte*)destination, destinationLength);
    }

    internal static partial double _hypot(double x, double y)
    {
        return Math.Sqrt(x * x + y * y);
    }

    internal static partial void Sleep(uint milliseconds)
    {
        Thread.Sleep((int)milliseconds);
    }

    internal static unsafe partial void* _getFiberPtrId()
    {
        return (void*)Environment.CurrentManagedThreadId;
    }

    internal static partial void __security_init_cookie()
    {
        s_securityCookie = Random.Shared.NextInt64();
    }

    private static long s_securityCookie;

    internal static partial void _amsg_exit(int errorNumber)
    {
        Environment.FailFast("runtime error R60" + errorNumber.ToString("00"));
    }

    internal static partial void terminate()
    {
        Environment.FailFast("terminate() was called");
    }

    internal static partial void _cexit()
    {
        _exit_callback();
    }

    internal static unsafe partial sbyte* GetSystemErrorText(int errorValue)
    {
        return ErrorText(errorValue);
    }

    internal static unsafe partial sbyte* GetGenericErrorText(int errorValue)
    {
        return ErrorText(errorValue);
    }

    private static readonly Dictionary<int, IntPtr> s_errorTexts = new Dictionary<int, IntPtr>();

    /// <summary>The text of an error number, kept for the life of the process as strerror's are.</summary>
    private static unsafe sbyte* ErrorText(int errorValue)
    {
        lock (s_errorTexts)
        {
            IntPtr text;
            if (!s_errorTexts.TryGetValue(errorValue, out text))
            {
                text = Marshal.StringToCoTaskMemUTF8(Marshal.GetPInvokeErrorMessage(errorValue));
                s_errorTexts[errorValue] = text;
            }
            return (sbyte*)text;
        }
    }

    #endregion

    #region C++ exceptions and RTTI

    internal static unsafe partial void __CxxUnregisterExceptionObject(void* exceptionObject, int unwind)
    {
        throw new PlatformNotSupportedException(NoCppExceptions);
    }

    internal static partial int __CxxQueryExceptionSize()
    {
        throw new PlatformNotSupportedException(NoCppExceptions);
    }

    internal static unsafe partial int __CxxDetectRethrow(void* exceptionPointers)
    {
        throw new PlatformNotSupportedException(NoCppExceptions);
    }

    internal static unsafe partial int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage)
    {
        throw new PlatformNotSupportedException(NoCppExceptions);
    }

    internal static unsafe partial int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildObject)
    {
        throw new PlatformNotSupportedException(NoCppExceptions);
    }

    internal static unsafe partial void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo)
    {
        throw new SEHException("A C++ exception was thrown.");
    }

    internal static unsafe partial int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers)
    {
        throw new PlatformNotSupportedException(NoCppExceptions);
    }

    internal static unsafe partial void* __RTDynamicCast(void* instance, int offset, void* sourceType, void* targetType, int isReference)
    {
        throw new PlatformNotSupportedException(NoCppExceptions);
    }

    internal static unsafe partial void __ExceptionPtrCopy(void* destination, void* source)
    {
        throw new PlatformNotSupportedException(NoCppExceptions);
    }

    internal static unsafe partial std.exception* CopyException(std.exception* destination, std.exception* source)
    {
        throw new PlatformNotSupportedException(NoCppExceptions);
    }

    internal static unsafe partial void DestroyException(std.exception* exception)
    {
        throw new PlatformNotSupportedException(NoCppExceptions);
    }

    #endregion

    #region Virtual tables

    private static readonly Dictionary<IntPtr, IntPtr> s_virtualTables = new Dictionary<IntPtr, IntPtr>();

    /// <summary>
    /// Sets the virtual table (an array of function pointers) of a C++ object. It is kept beside the object: the 32-bit
    /// layouts put sub-objects 4 bytes apart, where a 64-bit vtable pointer does not fit.
    /// </summary>
    internal static unsafe void SetVirtualTable(void* instance, void** table)
    {
        lock (s_virtualTables)
        {
            s_virtualTables[(IntPtr)instance] = (IntPtr)table;
        }
    }

    /// <summary>The virtual table of a C++ object; null once it is destroyed.</summary>
    internal static unsafe void** GetVirtualTable(void* instance)
    {
        lock (s_virtualTables)
        {
            IntPtr table;
            return s_virtualTables.TryGetValue((IntPtr)instance, out table) ? (void**)table : null;
        }
    }

    internal static unsafe void RemoveVirtualTable(void* instance)
    {
        lock (s_virtualTables)
        {
            s_virtualTables.Remove((IntPtr)instance);
        }
    }

    /// <summary>A virtual table in native memory, for the life of the process as the compiler's are.</summary>
    internal static unsafe void** MakeVirtualTable(params IntPtr[] functions)
    {
        void** table = (void**)NativeMemory.Alloc((nuint)(functions.Length * sizeof(void*)));
        for (int i = 0; i < functions.Length; i++)
        {
            table[i] = (void*)functions[i];
        }
        return table;
    }

    #endregion

    #region STL

    internal static std._Nil NilValue
    {
        get { return default(std._Nil); }
    }

    internal static unsafe partial void SwapContainers(std._Container_base0* left, std._Container_base0* right)
    {
        // _Container_base0 holds nothing: there is nothing to swap
    }

    internal static unsafe partial std.locale.id* ConstructLocaleId(std.locale.id* id, uint value)
    {
        *(uint*)id = value;
        return id;
    }

    private static unsafe sbyte* StringChars(NativeVectorBuffer* str)
    {
        return 16u <= *(uint*)((byte*)str + 20) ? *(sbyte**)str : (sbyte*)str;
    }

    private static unsafe void SetStringEnd(NativeVectorBuffer* str, uint size)
    {
        *(uint*)((byte*)str + 16) = size;
        StringChars(str)[size] = 0;
    }

    /// <summary>basic_string::_Tidy: frees a heap buffer (keeping its first newSize chars in the small buffer).</summary>
    internal static unsafe void TidyString(NativeVectorBuffer* str, bool built, uint newSize)
    {
        if (built && 16u <= *(uint*)((byte*)str + 20))
        {
            sbyte* heap = *(sbyte**)str;
            if (newSize != 0u)
            {
                Buffer.MemoryCopy(heap, str, 16, newSize);
            }
            delete(heap);
        }
        *(uint*)((byte*)str + 20) = 15u;
        SetStringEnd(str, newSize);
    }

    /// <summary>basic_string::_Grow: makes room for newSize chars, keeping the old ones; false for an empty string.</summary>
    private static unsafe bool GrowString(NativeVectorBuffer* str, uint newSize)
    {
        uint capacity = *(uint*)((byte*)str + 20);
        if (capacity < newSize)
        {
            uint oldSize = *(uint*)((byte*)str + 16);
            uint newCapacity = newSize | 15u;
            sbyte* heap = AllocateChars(newCapacity + 1u, null);
            if (oldSize != 0u)
            {
                Buffer.MemoryCopy(StringChars(str), heap, newCapacity + 1u, oldSize);
            }
            TidyString(str, true, 0u);
            *(sbyte**)str = heap;
            *(uint*)((byte*)str + 20) = newCapacity;
            SetStringEnd(str, oldSize);
        }
        else if (newSize == 0u)
        {
            SetStringEnd(str, 0u);
        }
        return newSize != 0u;
    }

    /// <summary>basic_string::assign(const char*, size_type).</summary>
    internal static unsafe NativeVectorBuffer* AssignString(NativeVectorBuffer* str, sbyte* _Ptr, uint count)
    {
        if (IsInsideString(str, _Ptr))
        {
            return AssignString(str, str, (uint)(_Ptr - StringChars(str)), count);
        }
        if (GrowString(str, count))
        {
            Buffer.MemoryCopy(_Ptr, StringChars(str), count, count);
            SetStringEnd(str, count);
        }
        return str;
    }

    /// <summary>basic_string::assign(const basic_string&amp;, size_type offset, size_type count).</summary>
    internal static unsafe NativeVectorBuffer* AssignString(NativeVectorBuffer* str, NativeVectorBuffer* _Right, uint offset, uint count)
    {
        uint rightSize = *(uint*)((byte*)_Right + 16);
        if (rightSize < offset)
        {
            throw new ArgumentOutOfRangeException("offset", "invalid string position");
        }
        uint length = Math.Min(count, rightSize - offset);
        if (str == _Right)
        {
            Buffer.MemoryCopy(StringChars(str) + offset, StringChars(str), length, length);
            SetStringEnd(str, length);
        }
        else if (GrowString(str, length))
        {
            Buffer.MemoryCopy(StringChars(_Right) + offset, StringChars(str), length, length);
            SetStringEnd(str, length);
        }
        return str;
    }

    /// <summary>basic_string::compare(size_type offset, size_type count, const char*, size_type).</summary>
    internal static unsafe int CompareStrings(NativeVectorBuffer* str, uint offset, uint count, sbyte* chars, uint charCount)
    {
        uint size = *(uint*)((byte*)str + 16);
        if (size < offset)
        {
            throw new ArgumentOutOfRangeException("offset", "invalid string position");
        }
        uint length = Math.Min(count, size - offset);
        int result = CompareChars(StringChars(str) + offset, chars, Math.Min(length, charCount));
        return result != 0 ? result : length < charCount ? -1 : length == charCount ? 0 : 1;
    }

    internal static unsafe void* BuyHeadNode(std.TreeValue* value)
    {
        throw new PlatformNotSupportedException(NoStringSet);
    }

    internal static unsafe std.TreeNode* BuyNode(std.TreeNodeGuard* guard, NativeVectorBuffer* value)
    {
        throw new PlatformNotSupportedException(NoStringSet);
    }

    internal static unsafe void InitStringTree(std.StringTree* tree, std.StringTree* _Right)
    {
        throw new PlatformNotSupportedException(NoStringSet);
    }

    internal static unsafe void InsertNode(std.StringTree* tree, std.InsertResult* result, bool leftish, NativeVectorBuffer* value, std._Nil nil)
    {
        throw new PlatformNotSupportedException(NoStringSet);
    }

    internal static unsafe void AdvanceNode(std.TreeConstIterator* iterator)
    {
        throw new PlatformNotSupportedException(NoStringSet);
    }

    internal static unsafe void RetreatNode(std.TreeConstIterator* iterator)
    {
        throw new PlatformNotSupportedException(NoStringSet);
    }

    #endregion

    #region msclr

    /// <summary>marshal_as&lt;String^&gt;(const char*, size): the UTF-8 (ANSI) chars as a string.</summary>
    internal static unsafe string ConvertToManagedString(sbyte* text, uint count)
    {
        if (count == 0u)
        {
            return string.Empty;
        }
        uint size = GetWideLength(text, count);
        msclr.interop.details.WideCharBuffer buffer;
        InitStringBuffer(&buffer, size);
        try
        {
            ConvertToWide(GetBufferPointer(&buffer), size, text, count);
            return new string(GetBufferPointer(&buffer));
        }
        finally
        {
            FreeStringBuffer(&buffer);
        }
    }

    #endregion

    #region C++/CLI module startup and shutdown

    internal static unsafe void _exit_callback()
    {
        RunExitList(ref ExitListBegin, ref ExitListEnd);
    }

    internal static unsafe void _app_exit_callback()
    {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
    }

    /// <summary>Calls the functions of an atexit list, the last registered first, and frees the list.</summary>
    private static unsafe void RunExitList(ref delegate*<void>* encodedBegin, ref delegate*<void>* encodedEnd)
    {
        delegate*<void>* begin = (delegate*<void>*)DecodePointer(encodedBegin);
        delegate*<void>* end = (delegate*<void>*)DecodePointer(encodedEnd);
        if (begin == null)
        {
            return;
        }
        while (--end >= begin)
        {
            (*end)();
        }
        Marshal.FreeHGlobal((IntPtr)begin);
        encodedBegin = null;
        encodedEnd = null;
    }

    internal static void InitializeDefaultAppDomain()
    {
        _initatexit_app_domain();
    }

    internal static void UninitializeDefaultDomain()
    {
        _exit_callback();
        ShutdownCompleted = true;
    }

    internal static unsafe void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        __native_startup_state = __enative_startup_state.__initializing;
        RunDefaultDomainInit(languageSupport);
        _initatexit_m();
        NativeCrtInitialized = true;
        ProcessAttachDone = true;
        __native_startup_state = __enative_startup_state.__initialized;
        RegisterUnloadEvents(languageSupport);
        DomainAttachDone = true;
    }

    internal static bool IsProcessInitPending()
    {
        return __native_startup_state == __enative_startup_state.__initializing;
    }

    internal static bool IsDomainInitPending()
    {
        return !DomainAttachDone && DomainCount > 0;
    }

    internal static unsafe void StoreManagedValue(object value)
    {
        ManagedValueHandle = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }

    internal static unsafe object GetLockObject()
    {
        return ManagedValueHandle == null ? null : GCHandle.FromIntPtr((IntPtr)ManagedValueHandle).Target;
    }

    internal static unsafe void ReleaseLockObject()
    {
        if (ManagedValueHandle != null)
        {
            GCHandle.FromIntPtr((IntPtr)ManagedValueHandle).Free();
            ManagedValueHandle = null;
        }
    }

    #endregion

    #region No caller

    // Counters of the runtime no code reads; what they count is not known from their callers.
    internal static partial int GetRuntimeCounterA()
    {
        throw new NotSupportedException("No caller reads this runtime counter.");
    }

    internal static partial int GetRuntimeCounterB()
    {
        throw new NotSupportedException("No caller reads this runtime counter.");
    }

    #endregion
}

namespace msclr.interop
{
    using System.Collections.Generic;

    internal partial class NativeBuffer
    {
        /// <summary>Owns a buffer from Module1.AllocateRaw; freed when the marshal context is disposed.</summary>
        internal unsafe NativeBuffer(sbyte* buffer)
        {
            this._ptr = buffer;
        }
    }

    internal static class MarshalHelperExtensions
    {
        extension(marshal_context.MarshalHelper)
        {
            /// <summary>marshal_as&lt;const char*&gt;(String^): a UTF-8 (ANSI) copy that lives as long as the context.</summary>
            public static unsafe sbyte* marshal_as(ref string from, LinkedList<object> cleanUpList)
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(from ?? string.Empty);
                sbyte* buffer = (sbyte*)Module1.AllocateRaw((uint)bytes.Length + 1u);
                System.Runtime.InteropServices.Marshal.Copy(bytes, 0, (System.IntPtr)buffer, bytes.Length);
                buffer[bytes.Length] = 0;
                cleanUpList.AddLast(new NativeBuffer(buffer));
                return buffer;
            }
        }
    }
}
