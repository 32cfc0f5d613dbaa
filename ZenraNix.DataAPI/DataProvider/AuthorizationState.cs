namespace ZenraNix.DataAPI.DataProvider
{
    /// <summary>
    /// States of an authorization provider.
    /// </summary>
    internal enum AuthorizationState
    {
        Initial = 0,
        Connecting = 1,
        Connected = 2,
        Closed = 3,
        Error = 4,
        LoggedIn = 5,
        LoggedOut = 6,
        Authenticated = 7,
        TemporairyDisconnect = 8
    }
}
