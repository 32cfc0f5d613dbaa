/*
 * Data manager lifecycle states, connection through error, pause and retry; Initial is 0, the
 * default.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    [ComVisible(true), Guid("023B6252-F588-467B-AF9B-EF6550354565")]
    public enum DataManagerState
    {
        Initial,
        Connecting,
        Connected,
        Closed,
        Error,
        Ready,
        Pause,
        Resume,
        Retry
    }
}
