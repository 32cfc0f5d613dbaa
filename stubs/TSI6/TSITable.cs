// STAND-IN, not the real thing: the table interface of the interop facade of the desktop's native
// TSI6 library (TSI_ITABLE), with its native function table (TableUnmanaged) for the native TSI table reader.
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    /// <summary>A table of a DATA_LOAD / DATA_NEW_POINT / DATA_UPDATE_LAST message: column 0 TIMESTAMP, then the view's facts.</summary>
    internal sealed class TSITableData
    {
        public string[] Facts;
        public TSIBar[] Rows;

        public double Cell(uint row, uint column)
        {
            if (row >= Rows.Length || column >= Facts.Length)
            {
                return double.NaN;
            }
            TSIBar bar = Rows[row];
            switch (Facts[column])
            {
                case TSI_FACT.OPEN:
                    return bar.Open;
                case TSI_FACT.HIGH:
                    return bar.High;
                case TSI_FACT.LOW:
                    return bar.Low;
                case TSI_FACT.CLOSE:
                case TSI_FACT.VALUE:
                    return bar.Close;
                case TSI_FACT.VOLUME:
                    return bar.Volume;
                case TSI_FACT.COUNT:
                    return bar.Count;
                case TSI_FACT.TIMESTAMP:
                    return bar.Time == default(DateTime) ? double.NaN : 0;
                default:
                    return double.NaN;
            }
        }

        public TSI_TYPE Type(uint column)
        {
            if (column >= Facts.Length)
            {
                return TSI_TYPE.UNKNOWN;
            }
            return Facts[column] == TSI_FACT.TIMESTAMP ? TSI_TYPE.DATETIME : Facts[column] == TSI_FACT.COUNT ? TSI_TYPE.INTEGER : TSI_TYPE.REAL;
        }
    }

    internal sealed unsafe class TSI_ITABLE
    {
        private static TSITableData GetTableData(IntPtr table)
        {
            return TSIMarshal.PtrToStructure<TSITableData>(table);
        }

        public uint GetRows(IntPtr table)
        {
            return (uint)GetTableData(table).Rows.Length;
        }

        /// <summary>The column of a fact, -1 (and ERR_NOSUCHFACT) when the table has none.</summary>
        public TSI_RESULT GetColumnForFact(IntPtr table, string fact, out int column)
        {
            column = Array.IndexOf(GetTableData(table).Facts, fact);
            return column < 0 ? TSI_RESULT.ERR_NOSUCHFACT : TSI_RESULT.OK;
        }

        public bool IsValid(IntPtr table, uint row, uint column)
        {
            return !double.IsNaN(GetTableData(table).Cell(row, column));
        }

        public DateTime GetTimeStampIfValid(IntPtr table, uint row, uint column)
        {
            TSITableData data = GetTableData(table);
            return IsValid(table, row, column) && data.Type(column) == TSI_TYPE.DATETIME ? data.Rows[row].Time : NAValues.Instance.DateTime;
        }

        public double GetRealIfValid(IntPtr table, uint row, uint column)
        {
            TSITableData data = GetTableData(table);
            return IsValid(table, row, column) && data.Type(column) != TSI_TYPE.DATETIME ? data.Cell(row, column) : NAValues.Instance.Double;
        }

        public long GetInteger(IntPtr table, uint row, uint column)
        {
            TSITableData data = GetTableData(table);
            return IsValid(table, row, column) && data.Type(column) != TSI_TYPE.DATETIME ? (long)data.Cell(row, column) : NAValues.Instance.Int64;
        }

        /// <summary>The native function table, for a reader that calls the table as native code (the native TSITableReader). Each takes the table pointer:
        /// uint GetRows(t), uint GetColumns(t), int GetColumnForFact(t, byte* ansiFact, int* column), byte* GetFactForColumn(t, uint column),
        /// uint GetTypeForColumn(t, uint column) (TSI_TYPE), uint GetStatus(t, uint row, uint column) (TSI_STATUS.VALID or 0),
        /// int GetReal(t, row, column, double*), int GetInteger(t, row, column, long*), int GetString(t, row, column, byte**), int GetTimestamp(t, row, column, _TSI_DATETIME*);
        /// int results are TSI_RESULT values (ERR_INVALID_PARAM for an invalid cell or one of another type).</summary>
        public TSI_ITABLE_UM TableUnmanaged
        {
            get
            {
                return new TSI_ITABLE_UM
                {
                    GetRows = (IntPtr)(delegate* unmanaged<IntPtr, uint>)&NativeGetRows,
                    GetColumns = (IntPtr)(delegate* unmanaged<IntPtr, uint>)&NativeGetColumns,
                    GetColumnForFact = (IntPtr)(delegate* unmanaged<IntPtr, byte*, int*, int>)&NativeGetColumnForFact,
                    GetFactForColumn = (IntPtr)(delegate* unmanaged<IntPtr, uint, byte*>)&NativeGetFactForColumn,
                    GetTypeForColumn = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint>)&NativeGetTypeForColumn,
                    GetStatus = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint, uint>)&NativeGetStatus,
                    GetReal = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint, double*, int>)&NativeGetReal,
                    GetInteger = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint, long*, int>)&NativeGetInteger,
                    GetString = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint, byte**, int>)&NativeGetString,
                    GetTimestamp = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint, _TSI_DATETIME*, int>)&NativeGetTimestamp
                };
            }
        }

        private static readonly ConcurrentDictionary<string, IntPtr> _factNames = new ConcurrentDictionary<string, IntPtr>();

        [UnmanagedCallersOnly]
        private static uint NativeGetRows(IntPtr table)
        {
            return (uint)GetTableData(table).Rows.Length;
        }

        [UnmanagedCallersOnly]
        private static uint NativeGetColumns(IntPtr table)
        {
            return (uint)GetTableData(table).Facts.Length;
        }

        [UnmanagedCallersOnly]
        private static int NativeGetColumnForFact(IntPtr table, byte* fact, int* column)
        {
            *column = Array.IndexOf(GetTableData(table).Facts, Marshal.PtrToStringAnsi((IntPtr)fact));
            return (int)(*column < 0 ? TSI_RESULT.ERR_NOSUCHFACT : TSI_RESULT.OK);
        }

        [UnmanagedCallersOnly]
        private static byte* NativeGetFactForColumn(IntPtr table, uint column)
        {
            TSITableData data = GetTableData(table);
            return column < data.Facts.Length ? (byte*)_factNames.GetOrAdd(data.Facts[column], Marshal.StringToHGlobalAnsi) : null;
        }

        [UnmanagedCallersOnly]
        private static uint NativeGetTypeForColumn(IntPtr table, uint column)
        {
            return (uint)GetTableData(table).Type(column);
        }

        [UnmanagedCallersOnly]
        private static uint NativeGetStatus(IntPtr table, uint row, uint column)
        {
            return double.IsNaN(GetTableData(table).Cell(row, column)) ? 0 : (uint)TSI_STATUS.VALID;
        }

        [UnmanagedCallersOnly]
        private static int NativeGetReal(IntPtr table, uint row, uint column, double* value)
        {
            return GetCell(table, row, column, TSI_TYPE.REAL, cell => *value = cell);
        }

        [UnmanagedCallersOnly]
        private static int NativeGetInteger(IntPtr table, uint row, uint column, long* value)
        {
            return GetCell(table, row, column, TSI_TYPE.INTEGER, cell => *value = (long)cell);
        }

        [UnmanagedCallersOnly]
        private static int NativeGetString(IntPtr table, uint row, uint column, byte** value)
        {
            return GetCell(table, row, column, TSI_TYPE.STRING, cell => *value = null);
        }

        [UnmanagedCallersOnly]
        private static int NativeGetTimestamp(IntPtr table, uint row, uint column, _TSI_DATETIME* value)
        {
            return GetCell(table, row, column, TSI_TYPE.DATETIME, cell =>
            {
                DateTime time = GetTableData(table).Rows[row].Time;
                *value = new _TSI_DATETIME
                {
                    Year = (short)time.Year,
                    Month = (sbyte)time.Month,
                    Day = (sbyte)time.Day,
                    Hour = (sbyte)time.Hour,
                    Minute = (sbyte)time.Minute,
                    Second = (sbyte)time.Second,
                    Millisecond = (short)time.Millisecond
                };
            });
        }

        /// <summary>Hands the cell to write when it is valid and of that type: OK, else ERR_INVALID_PARAM.</summary>
        private static int GetCell(IntPtr table, uint row, uint column, TSI_TYPE type, Action<double> write)
        {
            TSITableData data = GetTableData(table);
            double cell = data.Cell(row, column);
            if (double.IsNaN(cell) || data.Type(column) != type)
            {
                return (int)TSI_RESULT.ERR_INVALID_PARAM;
            }
            write(cell);
            return (int)TSI_RESULT.OK;
        }
    }
}
