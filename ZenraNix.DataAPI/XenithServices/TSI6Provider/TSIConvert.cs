/*
 * Translates between the native TSI6 library's result codes and interval descriptions and the data
 * API's own error and interval types. ToDataProviderError folds many native result codes into
 * fewer API error categories. ToTSI6Interval and ToDataAPIInterval map interval kinds in both
 * directions and carry the multiplier or length across unchanged, so an API interval of 3 Minute
 * becomes a native interval of type Minute with Length 3, and converts back the same way. Interval
 * kinds with no counterpart on the other side raise exceptions instead of being approximated.
 */
using System;
using Common = ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal static class TSIConvert
    {
        /// <summary>
        /// Maps a native result code to the API error category that callers report. Several
        /// distinct native codes share one category, so the original code cannot be recovered from
        /// the result.
        /// </summary>
        public static DataAccessErrorType ToDataProviderError(TSI_RESULT tsiResult)
        {
            DataAccessErrorType ret = DataAccessErrorType.None;

            switch (tsiResult)
            {
                case TSI_RESULT.OK:                
                    ret = DataAccessErrorType.None;
                    break;

                // Request problems the caller could correct, such as bad ids, parameters, facts,
                // clients or ranges, are all reported as InvalidRequest.
                case TSI_RESULT.ERR_INVALID_ID:
                case TSI_RESULT.ERR_INVALID_PARAM:
                case TSI_RESULT.ERR_NOT_SUPPORTED:
                case TSI_RESULT.ERR_NOSUCHFACT:
                case TSI_RESULT.ERR_NOSUCHCLIENT:
                case TSI_RESULT.ERR_OUTOFRANGE:
                    ret = DataAccessErrorType.InvalidRequest;
                    break;

                case TSI_RESULT.ERR_TOOMANYREQUESTS:
                    ret = DataAccessErrorType.RequestLimitExceeded;  
                    break;

                case TSI_RESULT.ERR_NO_SOCKET:
                case TSI_RESULT.ERR_PROGRAMMING:
                    ret = DataAccessErrorType.UnexpectedError;
                    break;

                case TSI_RESULT.ERR_INVALID_SERVER:
                case TSI_RESULT.ERR_CONNECT_FAIL:
                    ret = DataAccessErrorType.ConnectFailed;
                    break;

                case TSI_RESULT.ERR_OUT_OF_MEMORY:
                    ret = DataAccessErrorType.OutOfMemory;
                    break;

                case TSI_RESULT.ERR_NOSUCHRIC:
                    ret = DataAccessErrorType.InvalidSymbol;
                    break;

                case TSI_RESULT.ERR_NOSUCHFEED:
                    ret = DataAccessErrorType.InvalidFeed;
                    break;

                case TSI_RESULT.ERR_NOSUCHVIEW:
                    ret = DataAccessErrorType.InvalidView;
                    break;

                case TSI_RESULT.ERR_NOSUCHINTERVAL:
                    ret = DataAccessErrorType.InvalidInterval;
                    break;

                // Symbol-count limits, resource exhaustion and invalid messages are all reported
                // as a feed connection limit, so a caller seeing DataFeedConnectionLimitReached
                // may be facing any one of these three codes.
                case TSI_RESULT.ERR_MAXRICS:
                case TSI_RESULT.ERR_NORESOURCES:
                case TSI_RESULT.ERR_INVALIDMESSAGE:
                    ret = DataAccessErrorType.DataFeedConnectionLimitReached;
                    break;

                case TSI_RESULT.ERR_NOTPERMISSIONED:
                    ret = DataAccessErrorType.InsufficientPermission;
                    break;
                
                // Any code not listed above becomes UnexpectedError, so an unrecognised native
                // result never maps to None.
                default:
                    ret = DataAccessErrorType.UnexpectedError;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Builds a native interval from an API interval. Only the seven interval kinds below are
        /// accepted; any other IntervalType value throws ArgumentException before a length is set.
        /// </summary>
        public static TSI_INTERVAL ToTSI6Interval(IInterval interval)
        {
            TSI_INTERVAL tsiInterval = new TSI_INTERVAL();

            switch (interval.IntervalType)
            {
                case IntervalType.Daily:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Daily;
                    break;

                case IntervalType.Minute:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Minute;
                    break;

                case IntervalType.Monthly:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Monthly;
                    break;

                case IntervalType.Quarterly:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Quarterly;
                    break;

                case IntervalType.Tick:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Tick;
                    break;

                case IntervalType.Weekly:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Weekly;
                    break;

                case IntervalType.Yearly:
                    tsiInterval.Type = TSI_INTERVAL_TYPE.Yearly;
                    break;

                default:
                    throw new ArgumentException();
            }

            // The multiplier is copied as the length without validation, so Weekly with multiplier
            // 2 yields type Weekly with Length 2.
            tsiInterval.Length = interval.Multiplier;
            return tsiInterval;
        }

        /// <summary>
        /// Builds an API interval from a native one, using the native Length as the multiplier.
        /// </summary>
        public static IInterval ToDataAPIInterval(TSI_INTERVAL tsiInterval)
        {
            // Daily is the fallback kind. A native type that matches none of the cases below,
            // neither mapped nor listed as unsupported, keeps this value and yields a Daily
            // interval instead of an error.
            IntervalType intervalType = IntervalType.Daily;
            switch (tsiInterval.Type)
            {
                case TSI_INTERVAL_TYPE.Tick:
                    intervalType = IntervalType.Tick;
                    break;

                case TSI_INTERVAL_TYPE.Minute:
                    intervalType = IntervalType.Minute;
                    break;

                case TSI_INTERVAL_TYPE.Daily:
                    intervalType = IntervalType.Daily;
                    break;

                case TSI_INTERVAL_TYPE.Weekly:
                    intervalType = IntervalType.Weekly;
                    break;

                case TSI_INTERVAL_TYPE.Monthly:
                    intervalType = IntervalType.Monthly;
                    break;

                case TSI_INTERVAL_TYPE.Quarterly:
                    intervalType = IntervalType.Quarterly;
                    break;

                case TSI_INTERVAL_TYPE.Yearly:
                    intervalType = IntervalType.Yearly;
                    break;

                // These native types have no API interval kind, so they are rejected with
                // NotSupportedException instead of being mapped.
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
