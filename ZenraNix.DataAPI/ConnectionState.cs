internal enum ConnectionState
{
    Initial = 0,
    Connecting = 1,
    Connected = 2,
    Closed = 3,
    Error = 4
}
