/*
 * Schedules timeout cleanup for a fixed set of snapshot services with one one-shot timer. A new
 * request can move the timer earlier but never later. When the timer fires, the callback asks each
 * service to remove timed-out subscriptions, takes the earliest next due time the services report,
 * and arms the timer for that time. It skips rearming if a request armed the timer in the
 * meantime. _timerLock guards the due time and the flag.
 */
using System;
using System.Threading;

namespace ZenraNix.DataAPI.SnapshotService
{
    internal class SnapshotTimeoutManager
    {
        private Timer _timer;
        private bool _isTimerSet;
        private readonly ISnapshotWithTimeout[] _snapshotServices;
        /// <summary>
        /// DateTime.MaxValue stands for no cleanup pending, so the first request always arms the
        /// timer.
        /// </summary>
        private DateTime _timerDueTime = DateTime.MaxValue;
        private object _timerLock = new object();

        public SnapshotTimeoutManager(ISnapshotWithTimeout[] snapshotServices)
        {
            _timer = new Timer(CleanupTimerCallback);
            _snapshotServices = snapshotServices;
        }

        /// <summary>
        /// Example: if the timer is due in 30 s, a request with a 10 s timeout gives a due time 10
        /// s away, which is earlier, so the timer is rearmed. A request with a 60 s timeout leaves
        /// the timer unchanged.
        /// </summary>
        public void NewRequestStarted(TimeSpan timeoutTime)
        {
            lock (_timerLock)
            {
                DateTime nextTimerDue = DateTime.UtcNow.Add(timeoutTime);
                if (nextTimerDue < _timerDueTime)
                    SetTimerForNextCleanup(nextTimerDue);
            }
        }

        protected virtual void SetTimer(int milliseconds)
        {
            // Timeout.Infinite as the period makes the timer fire once; every firing has to be
            // followed by rearming.
            _timer.Change(milliseconds, Timeout.Infinite);
        }

        /// <summary>
        /// Both callers already hold _timerLock, so the timer change and the stored due time are
        /// updated together.
        /// </summary>
        private void SetTimerForNextCleanup(DateTime nextTimerDue)
        {
            int millisecondsToWait = CalculateTimerMilliseconds(nextTimerDue);
            SetTimer(millisecondsToWait);
            _timerDueTime = nextTimerDue;
            _isTimerSet = true;
        }

        protected void CleanupTimerCallback(object state)
        {
            lock (_timerLock)
            {
                // Clearing the due time first marks the timer as not pending. Any
                // NewRequestStarted call during cleanup then always rearms, and the check below
                // can see that it did.
                _timerDueTime = DateTime.MaxValue;
                _isTimerSet = false;
            }

            DateTime nextTimerDue = DateTime.MaxValue;

            // Services are cleaned up without holding _timerLock, so NewRequestStarted can still
            // run meanwhile. Each service returns its own next due time, and the earliest one is
            // kept.
            foreach (var snapshotService in _snapshotServices)
            {
                DateTime snapshotDue = snapshotService.CleanupTimedOutSubsriptions();

                lock (_timerLock)
                {
                    if (snapshotDue < nextTimerDue)
                        nextTimerDue = snapshotDue;
                }
            }

            // int.MaxValue milliseconds is about 24.8 days, the longest delay an int can express
            // for the timer.
            TimeSpan maxTime = TimeSpan.FromMilliseconds(int.MaxValue);
            lock (_timerLock)
            {
                // Stop checking for more requests if new request was started
                // already set timeout manager for the next request
                if (_timerDueTime == DateTime.MaxValue)
                {
                    // If no service reported a due time, the timer is parked about 24.8 days ahead
                    // rather than left unarmed.
                    if (nextTimerDue == DateTime.MaxValue)
                    {
                        SetTimer((int)(maxTime - TimeSpan.FromMilliseconds(1)).TotalMilliseconds);
                        _timerDueTime = DateTime.UtcNow.Add(maxTime - TimeSpan.FromMilliseconds(1));
                        _isTimerSet = true;
                    }
                    else
                    {
                        SetTimerForNextCleanup(nextTimerDue);
                    }
                }
            }
        }

        private int CalculateTimerMilliseconds(DateTime timeDue)
        {
            TimeSpan millisecondsToWait = timeDue - DateTime.UtcNow;
            // Due times now or in the past give 0, so the timer fires immediately. For example, a
            // due time 250.7 ms away gives 250, because the cast drops the fraction.
            return millisecondsToWait.Ticks <= 0 ? 0 : (int)millisecondsToWait.TotalMilliseconds;
        }
    }
}
