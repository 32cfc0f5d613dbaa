using System;
using System.Collections.Generic;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    /// <summary>
    /// Trading sessions as TSI gives them since Eikon 3: the session sets of TRADINGSESSIONHISTORY_2,
    /// each session with its trading phase.
    /// </summary>
    internal class TradeSessionHandler_3_0_0 : ITradeSessionHandler
    {
        public void AddTradeSessionAssetType(ref IntPtr list, TSI_IASSETTYPELIST_HELPER tsiAssetListHelper)
        {
            tsiAssetListHelper.AddAssetType(ref list, TSI_ASSET_ITEM.TRADINGSESSIONHISTORY_2);
        }

        public ITradeSessionSegmentCollection ProcessTradingSessionSet(TSI_AITEM_TRADINGSESSIONHISTORY tradingSessionHistory)
        {
            var segments = new ITradeSessionSegment[tradingSessionHistory.Sets.Length];
            for (int setIndex = 0; setIndex < segments.Length; setIndex++)
            {
                TSI_AITEM_TRADINGSESSIONSET set = tradingSessionHistory.Sets[setIndex];
                bool isSpecialTrading = (set.Mask & TSI_AITEM_TRADINGSESSIONHISTORY_SESSION_SET_MASK.SPECIALDAY) != 0;
                segments[setIndex] = new TradeSessionSegment(
                    (set.Mask & TSI_AITEM_TRADINGSESSIONHISTORY_SESSION_SET_MASK.VALIDFROM) != 0 ? set.ValidFrom.DateTime : NAValues.Instance.DateTime,
                    (set.Mask & TSI_AITEM_TRADINGSESSIONHISTORY_SESSION_SET_MASK.VALIDTO) != 0 ? set.ValidTo.DateTime : NAValues.Instance.DateTime,
                    isSpecialTrading,
                    isSpecialTrading ? set.SpecialDay.DateTime : NAValues.Instance.DateTime,
                    set.TimeZone,
                    ProcessTradingSessions(set.Sessions));
            }

            return new TradeSessionSegmentCollection(segments);
        }

        private static ITradeSessionCollection ProcessTradingSessions(TSI_AITEM_TRADINGSESSION[] tsiSessions)
        {
            var sessions = new List<ITradeSession>();
            foreach (TSI_AITEM_TRADINGSESSION tsiSession in tsiSessions)
            {
                // one session for each day it trades for; the mask runs from Monday (bit 0) to Sunday (bit 6)
                for (int day = 0; day < 7; day++)
                {
                    if (((uint)tsiSession.TradeDays & (1u << day)) != 0)
                    {
                        sessions.Add(new TradeSession(ConvertWeekDay(tsiSession.StartDay), tsiSession.StartTime,
                            ConvertWeekDay(tsiSession.EndDay), tsiSession.EndTime,
                            (DayOfWeek)((day + 2) % 7), tsiSession.Classification.ToString()));
                    }
                }
            }

            return new TradeSessionCollection(sessions.ToArray());
        }

        private static DayOfWeek ConvertWeekDay(TSI_WEEKDAY weekDay)
        {
            // TSI counts from Sunday (0), the Data API from Saturday (0)
            return (DayOfWeek)(((int)weekDay + 1) % 7);
        }
    }
}
