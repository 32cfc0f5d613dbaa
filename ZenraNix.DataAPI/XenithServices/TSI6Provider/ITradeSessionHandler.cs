/*
 * Declares how trade session asset types are added to a native list pointer and how trading
 * session history becomes segment collections.
 */
using System;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal interface ITradeSessionHandler
    {
        void AddTradeSessionAssetType(ref IntPtr list, TSI_IASSETTYPELIST_HELPER tsiAssetListHelper);

        ITradeSessionSegmentCollection ProcessTradingSessionSet(TSI_AITEM_TRADINGSESSIONHISTORY tradingSessionHistory);
    }
}
