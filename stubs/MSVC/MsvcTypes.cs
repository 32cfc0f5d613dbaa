// STAND-IN, not the real thing: the types of the Microsoft C++ runtime (MSVC STL, CRT, msclr) that Module1, the
// native half of the mixed-mode PIXL assembly, uses. They were linked into that assembly as native code;
// here they are C# structs that Module1 reaches only through pointers, at the byte offsets its code computes.
using System;
using System.Runtime.InteropServices;

namespace std
{
    // std::basic_string is NativeVectorBuffer (ZenraNix.DataAPI/std); the rest of the STL, as Module1 sees it.
    internal struct CharAllocator { }
    internal struct StringAllocator { }
    internal struct StringIterator { }
    internal struct StringConstIterator { }
    internal struct NodeAllocator { }
    internal struct NodeTraits { }
    internal struct TreeAllocator { }
    internal struct StringLess { }
    internal struct TreeIterator { }
    internal struct TreeConstIterator { }
    internal struct ContainerProxy { }
    internal struct InsertResult { }
    internal struct ExceptionRef { }
    internal struct InputStream { }
    internal struct NullPtrType { }
    internal struct _Container_base0 { }
    internal struct _Container_base12 { }
    internal struct _Iterator_base0 { }
    internal struct _Iterator_base12 { }
    internal struct _Ignore { }
    internal struct _Nil { }
    internal struct TreeSwapTag { }
    internal struct exception { }
    internal struct exception_ptr { }
    internal struct runtime_error { }
    internal struct _System_error { }
    internal struct system_error { }
    internal struct error_category { }
    internal struct error_code { }
    internal struct error_condition { }

    /// <summary>std::set&lt;std::string&gt; and its red-black tree: head node at +0, size at +4.</summary>
    internal struct StringSet { }
    internal struct StringTree { }
    internal struct TreeValue { }
    internal struct TreeHeadGuard { }
    internal struct TreeNodeGuard { }

    /// <summary>A tree node: left +0, parent +4, right +8, color +12, isnil +13, value (a string) +16.</summary>
    internal struct TreeNode { }

    /// <summary>std::unique_ptr of the PIXL session and chain manager interfaces: the pointer, then the deleter.</summary>
    internal struct SessionSubPtr { }
    internal struct ChainManagerPtr { }
    internal struct SessionSubHolder { }
    internal struct ChainManagerHolder { }

    internal struct ios_base
    {
        internal struct failure { }
    }

    internal struct locale
    {
        internal struct id { }
    }
}

namespace msclr.interop.details
{
    /// <summary>A buffer of wide characters: its pointer at +0.</summary>
    internal unsafe struct WideCharBuffer
    {
        private void* _buffer;
    }

    /// <summary>A buffer of characters: its pointer at +0.</summary>
    internal unsafe struct CharBuffer
    {
        private void* _buffer;
    }
}

/// <summary>The GUID of the Windows headers: Data1 at +0, Data2 +4, Data3 +6, Data4 +8..+15.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID { }

internal struct _EXCEPTION_POINTERS { }

internal struct _s__ThrowInfo { }

internal struct type_info { }

/// <summary>The load factor of a hash table: one unsigned int.</summary>
internal struct ITH_LoadFactor { }
