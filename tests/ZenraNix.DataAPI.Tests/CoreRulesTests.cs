using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xunit;
using ZenraNix.DataAPI;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.SubscriptionService;

namespace ZenraNix.DataAPI.Tests
{
    public class CoreRulesTests
    {
        [Fact]
        public void RequestRange_RejectsUndefinedModeAndNonPositivePoints()
        {
            var range = new RequestRange();
            Assert.Throws<ArgumentOutOfRangeException>(() => range.MaxPoints = 0);
            Assert.Throws<ArgumentOutOfRangeException>(() => range.MaxPointsMode = (MaxPointsType)99);
            var serializer = new DataContractSerializer(typeof(RequestRange));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, range);
            stream.Position = 0;
            Assert.Equal(0, ((RequestRange)serializer.ReadObject(stream)).MaxPoints);
            range.MaxPoints = 5;
            Assert.Equal(5, range.Clone().MaxPoints);
        }

        [Fact]
        public void Interval_OrdersByTypeThenMultiplier()
        {
            Assert.True(((IComparable)Interval.FiveMinute).CompareTo(Interval.Hourly) < 0);
            Assert.True(((IComparable)Interval.Hourly).CompareTo(Interval.Daily) < 0);
            Assert.True(Interval.Daily.Equals(new Interval(IntervalType.Daily, 1)));
            Assert.False(Interval.Daily.Equals(Interval.Weekly));
        }

        [Fact]
        public void NAValues_RecogniseTheirSentinels()
        {
            var na = NAValues.Instance;
            Assert.True(na.IsDoubleNA(na.Double));
            Assert.False(na.IsDoubleNA(1.5));
            Assert.True(na.IsInt32NA(na.Int32));
            Assert.True(na.IsDateTimeNA(na.DateTime));
            Assert.False(na.IsDateTimeNA(new DateTime(2020, 1, 1)));
            Assert.True(new QuoteItemDouble("BID", na.Double).IsNA);
            Assert.False(new QuoteItemInteger("SIZE", 3).IsNA);
        }

        [Fact]
        public void ThrottleManager_QueuesPastItsLimitUntilOneCompletes()
        {
            var throttle = new ThrottleManager();
            var made = new List<int>();
            for (int i = 0; i < 46; i++)
            {
                int id = i;
                throttle.QueueRequest(new ThrottleData(() => { made.Add(id); throttle.SubscriptionSubscribed(); }));
            }
            Assert.Equal(45, made.Count);
            throttle.SubscriptionComplete();
            Assert.Equal(46, made.Count);
            Assert.Equal(45, made.Last());
        }

        [Fact]
        public void LoggerContext_FlowsToTasksAndClears()
        {
            Assert.True(LoggerContext.CreateContext());
            object context = LoggerContext.GetContext();
            Assert.False(LoggerContext.CreateContext());
            Assert.Equal(context, Task.Run(() => LoggerContext.GetContext()).Result);
            LoggerContext.ClearContext();
            Assert.Null(LoggerContext.GetContext());
        }

        private class ThrottleData : IThrottleData
        {
            private readonly Action _request;

            public ThrottleData(Action request)
            {
                _request = request;
            }

            public void MakeRequest()
            {
                _request();
            }
        }
    }
}
