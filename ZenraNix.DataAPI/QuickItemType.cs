internal enum QuickItemType
{
    Numeric = 1,
    String = 2
}
