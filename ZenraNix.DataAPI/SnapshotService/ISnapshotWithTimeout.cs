/*
 * Settable Timeout plus a cleanup of timed-out subscriptions that returns a DateTime.
 */
using System;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal interface ISnapshotWithTimeout
    {
        DateTime CleanupTimedOutSubsriptions();
        TimeSpan Timeout { get; set; }
    }
}
