// STAND-IN, not the real thing: the table interface of the interop facade of the desktop's native
// TSI6 library (TSI_ITABLE), with its native function table (TableUnmanaged) for 001's reader.
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    /// <summary>A table of a DATA_LOAD / DATA_NEW_POINT / DATA_UPDATE_LAST message: column 0 TIMESTAMP, then the view's facts.</summary>
    sealed class TSITableData
    {
        public string[] Facts; public TSIBar[] Rows;

        public double Cell(uint row, uint col)
        {
            if (row >= Rows.Length || col >= Facts.Length) return double.NaN;
            TSIBar b = Rows[row];
            switch (Facts[col])
            {
                case TSI_FACT.OPEN: return b.O;
                case TSI_FACT.HIGH: return b.H;
                case TSI_FACT.LOW: return b.L;
                case TSI_FACT.CLOSE: case TSI_FACT.VALUE: return b.C;
                case TSI_FACT.VOLUME: return b.V;
                case TSI_FACT.COUNT: return b.N;
                case TSI_FACT.TIMESTAMP: return b.T == default(DateTime) ? double.NaN : 0;
                default: return double.NaN;
            }
        }

        public TSI_TYPE Type(uint col)
        {
            return col >= Facts.Length ? TSI_TYPE.UNKNOWN : Facts[col] == TSI_FACT.TIMESTAMP ? TSI_TYPE.DATETIME : Facts[col] == TSI_FACT.COUNT ? TSI_TYPE.INTEGER : TSI_TYPE.REAL;
        }
    }

    sealed unsafe class TSI_ITABLE
    {
        static TSITableData T(IntPtr table) { return TSIMarshal.PtrToStructure<TSITableData>(table); }

        public uint GetRows(IntPtr table) { return (uint)T(table).Rows.Length; }

        /// <summary>The column of a fact, -1 (and ERR_NOSUCHFACT) when the table has none.</summary>
        public TSI_RESULT GetColumnForFact(IntPtr table, string fact, out int column)
        {
            column = Array.IndexOf(T(table).Facts, fact);
            return column < 0 ? TSI_RESULT.ERR_NOSUCHFACT : TSI_RESULT.OK;
        }

        public bool IsValid(IntPtr table, uint row, uint column) { return !double.IsNaN(T(table).Cell(row, column)); }

        public DateTime GetTimeStampIfValid(IntPtr table, uint row, uint column)
        {
            return IsValid(table, row, column) && T(table).Type(column) == TSI_TYPE.DATETIME ? T(table).Rows[row].T : NAValues.Instance.DateTime;
        }

        public double GetRealIfValid(IntPtr table, uint row, uint column)
        {
            return IsValid(table, row, column) && T(table).Type(column) != TSI_TYPE.DATETIME ? T(table).Cell(row, column) : NAValues.Instance.Double;
        }

        public long GetInteger(IntPtr table, uint row, uint column)
        {
            return IsValid(table, row, column) && T(table).Type(column) != TSI_TYPE.DATETIME ? (long)T(table).Cell(row, column) : NAValues.Instance.Int64;
        }

        /// <summary>The native function table, for a reader that calls the table as native code (001's TSITableReader). Each takes the table pointer:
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
                    GetRows = (IntPtr)(delegate* unmanaged<IntPtr, uint>)&NRows, GetColumns = (IntPtr)(delegate* unmanaged<IntPtr, uint>)&NColumns,
                    GetColumnForFact = (IntPtr)(delegate* unmanaged<IntPtr, byte*, int*, int>)&NColumnForFact,
                    GetFactForColumn = (IntPtr)(delegate* unmanaged<IntPtr, uint, byte*>)&NFactForColumn,
                    GetTypeForColumn = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint>)&NTypeForColumn,
                    GetStatus = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint, uint>)&NStatus,
                    GetReal = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint, double*, int>)&NReal,
                    GetInteger = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint, long*, int>)&NInteger,
                    GetString = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint, byte**, int>)&NString,
                    GetTimestamp = (IntPtr)(delegate* unmanaged<IntPtr, uint, uint, _TSI_DATETIME*, int>)&NTimestamp
                };
            }
        }

        static readonly ConcurrentDictionary<string, IntPtr> _factNames = new ConcurrentDictionary<string, IntPtr>();

        [UnmanagedCallersOnly] static uint NRows(IntPtr t) { return (uint)T(t).Rows.Length; }
        [UnmanagedCallersOnly] static uint NColumns(IntPtr t) { return (uint)T(t).Facts.Length; }
        [UnmanagedCallersOnly] static int NColumnForFact(IntPtr t, byte* fact, int* col)
        {
            *col = Array.IndexOf(T(t).Facts, Marshal.PtrToStringAnsi((IntPtr)fact));
            return (int)(*col < 0 ? TSI_RESULT.ERR_NOSUCHFACT : TSI_RESULT.OK);
        }
        [UnmanagedCallersOnly] static byte* NFactForColumn(IntPtr t, uint col)
        {
            return col < T(t).Facts.Length ? (byte*)_factNames.GetOrAdd(T(t).Facts[col], Marshal.StringToHGlobalAnsi) : null;
        }
        [UnmanagedCallersOnly] static uint NTypeForColumn(IntPtr t, uint col) { return (uint)T(t).Type(col); }
        [UnmanagedCallersOnly] static uint NStatus(IntPtr t, uint row, uint col) { return double.IsNaN(T(t).Cell(row, col)) ? 0 : (uint)TSI_STATUS.VALID; }
        [UnmanagedCallersOnly] static int NReal(IntPtr t, uint row, uint col, double* v) { return Get(t, row, col, TSI_TYPE.REAL, x => *v = x); }
        [UnmanagedCallersOnly] static int NInteger(IntPtr t, uint row, uint col, long* v) { return Get(t, row, col, TSI_TYPE.INTEGER, x => *v = (long)x); }
        [UnmanagedCallersOnly] static int NString(IntPtr t, uint row, uint col, byte** v) { return Get(t, row, col, TSI_TYPE.STRING, x => *v = null); }
        [UnmanagedCallersOnly] static int NTimestamp(IntPtr t, uint row, uint col, _TSI_DATETIME* v)
        {
            return Get(t, row, col, TSI_TYPE.DATETIME, x =>
            {
                DateTime d = T(t).Rows[row].T;
                *v = new _TSI_DATETIME { Year = (short)d.Year, Month = (sbyte)d.Month, Day = (sbyte)d.Day, Hour = (sbyte)d.Hour, Minute = (sbyte)d.Minute, Second = (sbyte)d.Second, Millisecond = (short)d.Millisecond };
            });
        }

        static int Get(IntPtr t, uint row, uint col, TSI_TYPE type, Action<double> write)
        {
            double x = T(t).Cell(row, col);
            if (double.IsNaN(x) || T(t).Type(col) != type) return (int)TSI_RESULT.ERR_INVALID_PARAM;
            write(x);
            return (int)TSI_RESULT.OK;
        }
    }
}
