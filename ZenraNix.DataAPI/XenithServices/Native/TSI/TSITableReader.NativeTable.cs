namespace ZenraNix.DataAPI.XenithServices.Native.TSI
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;

    // The reader's other half: it calls the table through its native function table, copied by Module1.CopyTsiTable
    // from TSI_ITABLE.TableUnmanaged; a call that answers other than OK leaves the NA value.
    internal unsafe partial class TSITableReader
    {
        private struct Columns
        {
            public int Date, Open, High, Low, Close, Volume, Count, Value;
        }

        public ITimeSeriesUpdateCollection GetUpdates(IntPtr table, TSI_ITABLE tsiTable, TimeSeriesUpdateType updateType, TimeSeriesFact facts)
        {
            _TSI_ITABLE native;
            Module1.CopyTsiTable(tsiTable, &native);
            ITimeSeriesUpdate update = this.GetUpdate(table, native, GetColumns(table, native), 0, updateType, facts);
            return new TimeSeriesUpdateCollection(new List<ITimeSeriesUpdate>() { update });
        }

        public void HandleDataLoad(IntPtr table, TSI_ITABLE tsiTable, TimeSeriesFact facts, ref ITimeSeriesChunk currentChunk, ref List<ITimeSeriesChunk> completedChunks)
        {
            _TSI_ITABLE native;
            Module1.CopyTsiTable(tsiTable, &native);
            Columns columns = GetColumns(table, native);
            uint rows = ((delegate* unmanaged<IntPtr, uint>)native.GetRows)(table);
            if (currentChunk == null)
            {
                currentChunk = new TimeSeriesChunk(facts);
            }

            for (uint row = 0; row < rows; row++)
            {
                ITimeSeriesChunk newChunk;
                if (currentChunk.ApplyUpdate(this.GetUpdate(table, native, columns, row, TimeSeriesUpdateType.Append, facts), out newChunk))
                {
                    completedChunks.Add(currentChunk);
                    currentChunk = newChunk;
                }
            }
        }

        private static Columns GetColumns(IntPtr table, _TSI_ITABLE native)
        {
            Columns columns;
            columns.Date = GetColumn(table, native, TSI_FACT.TIMESTAMP);
            columns.Open = GetColumn(table, native, TSI_FACT.OPEN);
            columns.High = GetColumn(table, native, TSI_FACT.HIGH);
            columns.Low = GetColumn(table, native, TSI_FACT.LOW);
            columns.Close = GetColumn(table, native, TSI_FACT.CLOSE);
            columns.Volume = GetColumn(table, native, TSI_FACT.VOLUME);
            columns.Count = GetColumn(table, native, TSI_FACT.COUNT);
            columns.Value = GetColumn(table, native, TSI_FACT.VALUE);
            return columns;
        }

        private static int GetColumn(IntPtr table, _TSI_ITABLE native, string fact)
        {
            int column;
            fixed (byte* name = Encoding.ASCII.GetBytes(fact + "\0"))
            {
                if (((delegate* unmanaged<IntPtr, byte*, int*, int>)native.GetColumnForFact)(table, name, &column) != (int)TSI_RESULT.OK)
                {
                    column = -1;
                }
            }
            return column;
        }

        private TimeSeriesUpdate GetUpdate(IntPtr table, _TSI_ITABLE native, Columns columns, uint row, TimeSeriesUpdateType updateType, TimeSeriesFact facts)
        {
            double na = NAValues.Instance.Double;
            DateTime date = NAValues.Instance.DateTime;
            _TSI_DATETIME tsiDateTime;
            if (columns.Date != -1 && ((delegate* unmanaged<IntPtr, uint, uint, _TSI_DATETIME*, int>)native.GetTimestamp)(table, row, (uint)columns.Date, &tsiDateTime) == (int)TSI_RESULT.OK)
            {
                date = this.GetDate(&tsiDateTime);
            }

            double volume = (facts & TimeSeriesFact.Volume) == 0 ? na : GetReal(table, native, row, columns.Volume);
            long count;
            if ((facts & TimeSeriesFact.Volume) != 0 && columns.Volume == -1 && columns.Count != -1
                && ((delegate* unmanaged<IntPtr, uint, uint, long*, int>)native.GetInteger)(table, row, (uint)columns.Count, &count) == (int)TSI_RESULT.OK)
            {
                // the COUNT fact stands for the volume when the table has no VOLUME
                volume = count;
            }

            return new TimeSeriesUpdate(updateType, date,
                (facts & TimeSeriesFact.Open) == 0 ? na : GetReal(table, native, row, columns.Open),
                (facts & TimeSeriesFact.High) == 0 ? na : GetReal(table, native, row, columns.High),
                (facts & TimeSeriesFact.Low) == 0 ? na : GetReal(table, native, row, columns.Low),
                (facts & TimeSeriesFact.Last) == 0 ? na : GetReal(table, native, row, columns.Close != -1 ? columns.Close : columns.Value),
                volume);
        }

        private static double GetReal(IntPtr table, _TSI_ITABLE native, uint row, int column)
        {
            double value;
            if (column == -1 || ((delegate* unmanaged<IntPtr, uint, uint, double*, int>)native.GetReal)(table, row, (uint)column, &value) != (int)TSI_RESULT.OK)
            {
                value = NAValues.Instance.Double;
            }
            return value;
        }
    }
}
