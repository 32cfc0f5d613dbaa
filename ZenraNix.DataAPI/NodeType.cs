internal enum NodeType
{
    section = 0,
    colour = 1,
    date = 2,
    value = 4
}
