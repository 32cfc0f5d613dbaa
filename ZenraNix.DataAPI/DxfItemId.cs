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
