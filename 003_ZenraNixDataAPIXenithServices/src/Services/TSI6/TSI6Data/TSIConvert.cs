using System;
using Common = ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal static class TSIConvert
    {
        public static DataAccessErrorType ToDataProviderError(TSI_RESULT tsiResult)
        {
            DataAccessErrorType ret = DataAccessErrorType.None;

            switch (tsiResult)
            {
                case TSI_RESULT.OK:                
                    ret = DataAccessErrorType.None;
                    break;

                case TSI_RESULT.ERR_INVALID_ID:
                case TSI_RESULT.ERR_INVALID_PARAM:
                case TSI_RESULT.ERR_NOT_SUPPORTED:
                case TSI_RESULT.ERR_NOSUCHFACT:
                case TSI_RESULT.ERR_NOSUCHCLIENT:
                case TSI_RESULT.ERR_OUTOFRANGE:
                    ret = DataAccessErrorType.InvalidDataRequest;
                    break;

                case TSI_RESULT.ERR_TOOMANYREQUESTS:
                    ret = DataAccessErrorType.ConcurrentConnectionLimitExceeded;  
                    break;

                case TSI_RESULT.ERR_NO_SOCKET:
                case TSI_RESULT.ERR_PROGRAMMING:
                    ret = DataAccessErrorType.UnexpectedError;
                    break;

                case TSI_RESULT.ERR_INVALID_SERVER:
                case TSI_RESULT.ERR_CONNECT_FAIL:
                    ret = DataAccessErrorType.ConnectionFailed;
                    break;

                case TSI_RESULT.ERR_OUT_OF_MEMORY:
                    ret = DataAccessErrorType.OutOfMemory;
                    break;

                case TSI_RESULT.ERR_NOSUCHRIC:
                    ret = DataAccessErrorType.InvalidSymbol;
                    break;

                case TSI_RESULT.ERR_NOSUCHFEED:
                    ret = DataAccessErrorType.InvalidDataFeed;
                    break;

                case TSI_RESULT.ERR_NOSUCHVIEW:
                    ret = DataAccessErrorType.InvalidDataView;
                    break;

                case TSI_RESULT.ERR_NOSUCHINTERVAL:
                    ret = DataAccessErrorType.InvalidInterval;
                    break;

                case TSI_RESULT.ERR_MAXRICS:
                case TSI_RESULT.ERR_NORESOURCES:
                case TSI_RESULT.ERR_INVALIDMESSAGE:
                    ret = DataAccessErrorType.DataFeedConnectionLimitReached;
                    break;

                case TSI_RESULT.ERR_NOTPERMISSIONED:
                    ret = DataAccessErrorType.InsufficientPermission;
                    break;
                
                default:
                    ret = DataAccessErrorType.UnexpectedError;
                    break;
            }

            return ret;
        }

        public static TSI_INTERVAL ToTSI6Interval(IInterval interval)
        {
            TSI_INTERVAL tsiInterval = new TSI_INTERVAL();

            switch (interval.IntervalType)
            {
                case IntervalType.DailyInterval:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Daily;
                    break;

                case IntervalType.MinuteInterval:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Minute;
                    break;

                case IntervalType.MonthlyInterval:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Monthly;
                    break;

                case IntervalType.QuarterlyInterval:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Quarterly;
                    break;

                case IntervalType.TickInterval:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Tick;
                    break;

                case IntervalType.WeeklyInterval:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Weekly;
                    break;

                case IntervalType.YearlyInterval:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Yearly;
                    break;

                default:
                    throw new ArgumentException();
            }

            tsiInterval.Length = interval.Multiplier;
            return tsiInterval;
        }

        public static IInterval ToDataAPIInterval(TSI_INTERVAL tsiInterval)
        {
            IntervalType intervalType = IntervalType.DailyInterval;
            switch (tsiInterval.Type)
            {
                case TSI_INTERVAL_TYPE.Tick:
                    intervalType = IntervalType.TickInterval;
                    break;

                case TSI_INTERVAL_TYPE.Minute:
                    intervalType = IntervalType.MinuteInterval;
                    break;

                case TSI_INTERVAL_TYPE.Daily:
                    intervalType = IntervalType.DailyInterval;
                    break;

                case TSI_INTERVAL_TYPE.Weekly:
                    intervalType = IntervalType.WeeklyInterval;
                    break;

                case TSI_INTERVAL_TYPE.Monthly:
                    intervalType = IntervalType.MonthlyInterval;
                    break;

                case TSI_INTERVAL_TYPE.Quarterly:
                    intervalType = IntervalType.QuarterlyInterval;
                    break;

                case TSI_INTERVAL_TYPE.Yearly:
                    intervalType = IntervalType.YearlyInterval;
                    break;

                case TSI_INTERVAL_TYPE.Session:
                case TSI_INTERVAL_TYPE.TAS:
                case TSI_INTERVAL_TYPE.TAQ:
                case TSI_INTERVAL_TYPE.TASTAQ:
                case TSI_INTERVAL_TYPE.Corrections:
                    throw new NotSupportedException();
            }

            return new Interval(intervalType, tsiInterval.Length);
        }
    }
}
