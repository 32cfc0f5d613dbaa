/*
 * Reads rows of a TSI table into time-series updates. Both public entry points first look up each
 * fact's column with GetTableColumnIndexes. They then fill one TimeSeriesRecord per row through
 * GetTimeSeriesValues, which reads only the facts named in the flags. GetUpdates turns row 0 alone
 * into a one-item collection of the caller's update type. HandleDataLoad turns every row into an
 * Append update and feeds it to the current chunk. TSI_COLUMNINDEXES carries the indexes between
 * these steps, and the code treats -1 as "no column for this fact".
 */
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
using System;
using System.Collections.Generic;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class TSITableReader : ITSITableReader
    {
        public ITimeSeriesUpdateCollection GetUpdates(IntPtr tablePtr, TSI_ITABLE tsiTable, TimeSeriesUpdateType updateType, TimeSeriesFact facts)
        {
            // Columns are resolved once per call and reused for the row read below.
            TSI_COLUMNINDEXES columnIndexes = GetTableColumnIndexes(tablePtr, tsiTable);

            var record = new TimeSeriesRecord();
            // Reset runs before filling, so any field whose fact is not requested keeps the value
            // Reset gives it.
            record.Reset();

            // Only row index 0 is read, so any further rows in the table are not turned into
            // updates here.
            GetTimeSeriesValues(tablePtr, tsiTable, columnIndexes, 0, facts, ref record);

            ITimeSeriesUpdate update = new TimeSeriesUpdate(updateType, record.Date, record.Open, record.High, record.Low, record.Last, record.Volume);

            return new TimeSeriesUpdateCollection(new List<ITimeSeriesUpdate>() { update });
        }

        /// <summary>
        /// Each GetColumnForFact call writes its result straight into the matching field through
        /// out.
        /// </summary>
        private static TSI_COLUMNINDEXES GetTableColumnIndexes(IntPtr table, TSI_ITABLE tsiTable)
        {
            TSI_COLUMNINDEXES columnIndexes = new TSI_COLUMNINDEXES();
            tsiTable.GetColumnForFact(table, TSI_FACT.TIMESTAMP, out columnIndexes.DateColumnIndex);
            tsiTable.GetColumnForFact(table, TSI_FACT.OPEN, out columnIndexes.OpenColumnIndex);
            tsiTable.GetColumnForFact(table, TSI_FACT.CLOSE, out columnIndexes.CloseColumnIndex);
            tsiTable.GetColumnForFact(table, TSI_FACT.HIGH, out columnIndexes.HighColumnIndex);
            tsiTable.GetColumnForFact(table, TSI_FACT.LOW, out columnIndexes.LowColumnIndex);
            tsiTable.GetColumnForFact(table, TSI_FACT.VOLUME, out columnIndexes.VolumeColumnIndex);
            tsiTable.GetColumnForFact(table, TSI_FACT.COUNT, out columnIndexes.CountColumnIndex);
            tsiTable.GetColumnForFact(table, TSI_FACT.VALUE, out columnIndexes.ValueColumnIndex);
            return columnIndexes;
        }

        /// <summary>
        /// Reads row i: the timestamp is read for every row, and each other field only when its
        /// flag is set in facts.
        /// </summary>
        private static void GetTimeSeriesValues(IntPtr table, TSI_ITABLE tsiTable, TSI_COLUMNINDEXES columnIndexes, uint i, TimeSeriesFact facts, ref TimeSeriesRecord record)
        {

            record.Date = tsiTable.GetTimeStampIfValid(table, i, (uint)columnIndexes.DateColumnIndex);

            if ((facts & TimeSeriesFact.High) != 0)
            {
                record.High = tsiTable.GetRealIfValid(table, i, (uint)columnIndexes.HighColumnIndex);
            }

            if ((facts & TimeSeriesFact.Open) != 0)
            {
                record.Open = tsiTable.GetRealIfValid(table, i, (uint)columnIndexes.OpenColumnIndex);
            }

            if ((facts & TimeSeriesFact.Low) != 0)
            {
                record.Low = tsiTable.GetRealIfValid(table, i, (uint)columnIndexes.LowColumnIndex);
            }

            if ((facts & TimeSeriesFact.Volume) != 0)
            {
                // Volume prefers a real Volume column. If that index is -1 and a Count column
                // exists and its cell is valid, the integer count is reported as Volume. Otherwise
                // Volume keeps its reset value.
                if (columnIndexes.VolumeColumnIndex != -1)
                {
                    record.Volume = tsiTable.GetRealIfValid(table, i, (uint)columnIndexes.VolumeColumnIndex);
                }
                else if ((columnIndexes.CountColumnIndex != -1) && tsiTable.IsValid(table, i, (uint)columnIndexes.CountColumnIndex))
                {
                    //Report the 'Count' Fact as Volume if no actual 'Volume' Fact available
                    record.Volume = tsiTable.GetInteger(table, i, (uint)columnIndexes.CountColumnIndex);
                }
            }

            if ((facts & TimeSeriesFact.Last) != 0)
            {
                // Last starts as the NA double, so it stays NA when neither a Close nor a Value
                // column exists; Close wins over Value when both exist.
                record.Last = NAValues.Instance.Double;

                if (columnIndexes.CloseColumnIndex != -1)
                {
                    record.Last = tsiTable.GetRealIfValid(table, i, (uint)columnIndexes.CloseColumnIndex);
                }
                else if (columnIndexes.ValueColumnIndex != -1)
                {
                    record.Last = tsiTable.GetRealIfValid(table, i, (uint)columnIndexes.ValueColumnIndex);
                }
            }
        }

        /// <summary>
        /// Both chunk arguments are ref: currentChunk is created from facts when null, and may be
        /// replaced as rows are applied; completedChunks must already be a list, since chunks are
        /// added to it.
        /// </summary>
        public void HandleDataLoad(IntPtr table, TSI_ITABLE tsiTable, TimeSeriesFact facts, ref ITimeSeriesChunk currentChunk, ref List<ITimeSeriesChunk> completedChunks)
        {
            TSI_COLUMNINDEXES columnIndexes = GetTableColumnIndexes(table, tsiTable);
            if (currentChunk == null) { currentChunk = new TimeSeriesChunk(facts); }
            // The row count is read once. With zero rows no update is made, but currentChunk is
            // still created if it was null.
            for (uint rows = tsiTable.GetRows(table), i = 0; i < rows; i++)
            {
                var record = new TimeSeriesRecord();
                record.Reset();

                GetTimeSeriesValues(table, tsiTable, columnIndexes, i, facts, ref record);

                TimeSeriesUpdate update = new TimeSeriesUpdate(TimeSeriesUpdateType.Append,
                    record.Date, record.Open,
                    record.High, record.Low,
                    record.Last, record.Volume);
                ITimeSeriesChunk newChunk;
                // When ApplyUpdate returns true, the current chunk moves to completedChunks and
                // the returned newChunk becomes current, so later rows go into it.
                if (currentChunk.ApplyUpdate(update, out newChunk))
                {
                    completedChunks.Add(currentChunk);
                    currentChunk = newChunk;
                }
            }
        }
    }

    /// <summary>
    /// Holds the table column index for each fact; every field starts at -1.
    /// </summary>
    internal class TSI_COLUMNINDEXES
    {
        public int DateColumnIndex = -1;
        public int OpenColumnIndex = -1;
        public int CloseColumnIndex = -1;
        public int HighColumnIndex = -1;
        public int LowColumnIndex = -1;
        public int VolumeColumnIndex = -1;
        public int OpenInterestColumnIndex = -1;
        public int CountColumnIndex = -1;
        public int ValueColumnIndex = -1;
    }
}
