namespace std
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct NativeVectorBuffer
    {
        // Methods
        [SpecialName]
        public static unsafe void MoveAssign(NativeVectorBuffer* str, NativeVectorBuffer* right)
        {
            *(int*)((nint)str + 16) = 0;
            *(int*)((nint)str + 20) = 0;
            Module1.TidyString(str, false, 0u);
            Module1.AssignString(str, right, 0u, uint.MaxValue);
        }

        [SpecialName]
        public unsafe static void Destroy(NativeVectorBuffer* str)
        {
            Module1.TidyString(str, true, 0u);
        }
    }
}
