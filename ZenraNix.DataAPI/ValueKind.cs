internal enum ValueKind
{
    Empty = 0,
    Number = 1,
    Text = 2,
    Object = 3
}
