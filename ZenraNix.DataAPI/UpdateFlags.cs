using System;

[Flags]
internal enum UpdateFlags
{
    KindMask = 7,
    None = 0,
    Kind1 = 1,
    Kind2 = 2,
    Kind3 = 3,
    Kind4 = 4,
    Kind5 = 5,
    Kind6 = 6,
    Flag16 = 16,
    Flag32 = 32,
    Flag64 = 64,
    Flag128 = 128
}
