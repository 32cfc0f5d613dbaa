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
        public static unsafe void MoveAssign(NativeVectorBuffer* A_0, NativeVectorBuffer* A_1)
        {
            *(int*)((nint)A_0 + 16) = 0;
            *(int*)((nint)A_0 + 20) = 0;
            Module1.TidyString(A_0, false, 0u);
            Module1.AssignString(A_0, A_1, 0u, uint.MaxValue);
        }

        [SpecialName]
        public unsafe static void Destroy(NativeVectorBuffer* A_0)
        {
            Module1.TidyString(A_0, true, 0u);
        }
    }
}
