using System;

internal struct HuffmanCode
{
    public int Code;
    public int Length;
}

internal enum ValueKind
{
    Empty = 0,
    Number = 1,
    Text = 2,
    Object = 3
}

internal struct TypedValue
{
    public ValueKind Kind;
    public object Value;
}

internal enum QuickItemType
{
    Numeric = 1,
    String = 2
}

internal interface IInvoker
{
    object Invoke(object target, object[] arguments);
}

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

internal enum DxfItemId : byte
{
    UpdatedItem = 0,
    DateAdded = 1,
    DataAdded = 2,
    DataRemoved = 3,
    DataDeleted = 4,
    Date = 5,
    Time = 6,
    Open = 7,
    High = 8,
    Low = 9,
    Close = 10,
    Volume = 11,
    OpenInt = 12,
    Period = 13,
    Point = 14,
    BidAsk = 15,
    MonoBar = 16
}

internal enum NodeType
{
    section = 0,
    colour = 1,
    date = 2,
    value = 4
}

internal enum ConnectionState
{
    Initial = 0,
    Connecting = 1,
    Connected = 2,
    Closed = 3,
    Error = 4
}

internal struct IntPair
{
    public int First;
    public int Second;
}
