using System;
using System.Collections.Generic;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    /// <summary>
    /// HandleDataLoad takes both chunk arguments by ref, so it may replace either object; callers
    /// must reread both after the call.
    /// </summary>
    internal interface ITSITableReader
    {
        ITimeSeriesUpdateCollection GetUpdates(IntPtr table, TSI_ITABLE tsiTable, TimeSeriesUpdateType updateType, TimeSeriesFact facts);

        /// <summary>
        /// Data Load may have sent a number of chunks.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="tsiTable"></param>
        /// <param name="facts"></param>
        /// <param name="currentChunk"></param>
        /// <param name="completedChunks"></param>
        void HandleDataLoad(IntPtr table, TSI_ITABLE tsiTable, TimeSeriesFact facts, ref ITimeSeriesChunk currentChunk, ref List<ITimeSeriesChunk> completedChunks);
    }
}
