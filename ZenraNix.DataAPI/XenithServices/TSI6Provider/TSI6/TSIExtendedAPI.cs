/*
 * Declares managed counterparts of TSI extended types: a unit-conversion record, a struct of
 * pointer fields named for table accessors (rows, columns, facts, status and typed cell values),
 * and asset-list request kinds with bit masks that select which fields to return.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    //
    // AITEM definitions
    //
    struct TSI_AITEM_UNITCONV
    {
        public Int32 Type;
        public Int32 PerType;
        public Double Factor;
    }

    // array index structures
    [StructLayout(LayoutKind.Sequential)]
    unsafe struct TSI_ITABLE_UM
    {
        /// <summary>
        /// Sequential layout keeps these pointer-sized fields in declaration order, so reordering
        /// them would change which slot each name reads when the struct is laid over native memory.
        /// </summary>
        public IntPtr
            GetRows,
            GetColumns,
            GetColumnForFact,
            GetFactForColumn,
            GetTypeForColumn,
            GetStatus,
            GetReal,
            GetInteger,
            GetString,
            GetTimestamp;
    }
    
    //
    // ALIST definitions
    //
    
    enum TSI_ASSETLIST_REQTYPE : uint
    {
        EXCHANGE = 2,
        TIMEZONE = 3,
        CURRENCY = 4,
        UNIT = 5
    }

    enum TSI_ASSETLIST_TIMEZONE_MASK : uint
    {
        LONGNAME = 0x00000001,
        OFFSET = 0x00000002,
        SUMMERTIME = 0x00000004,
        SUMMEROFFSET = 0x00000008,
        SUMMSTARTTIME = 0x00000010,
        SUMMENDTIME = 0x00000020,
        /// <summary>
        /// ALL combines every timezone flag into 0x3F, so a new flag must also be added here.
        /// </summary>
        ALL = LONGNAME | OFFSET | SUMMERTIME | SUMMEROFFSET | SUMMSTARTTIME | SUMMENDTIME
    }

    enum TSI_ASSETLIST_EXCH_MASK : uint
    {
        EXCHANGE = 0x00000001,
        LONGNAME = 0x00000004,
        SUFFIX = 0x00000008,
        /// <summary>
        /// Bit 0x2 is skipped, so ALL is 0x0D.
        /// </summary>
        ALL = EXCHANGE | LONGNAME | SUFFIX
    }

    enum TSI_ASSETLIST_UNIT_MASK : uint
    {
        CATEGORY = 0x00000001,
        LONGNAME = 0x00000002,
        SHORTNAME = 0x00000004,
        BASETYPE = 0x00000008,
        BASECF = 0x00000010,
        ALL = CATEGORY | LONGNAME | SHORTNAME | BASETYPE | BASECF
    }
    
    enum TSI_ASSETLIST_CURY_MASK : uint
    {
        CURRENCY = 0x00000001,
        RIC = 0x00000004,
        LONGNAME = 0x00000008,
        ISPRIMARY = 0x00000010,
        QUOTEDAGAINST = 0x00000020,
        BASECUR = 0x00000040,
        BASEREL = 0x00000080,
        /// <summary>
        /// Bit 0x2 is skipped, so ALL equals 0xFD.
        /// </summary>
        ALL = CURRENCY | RIC | LONGNAME | ISPRIMARY | QUOTEDAGAINST | BASECUR | BASEREL
    }

    enum TSI_DISPLAYUNIT_FORMAT : uint
    {
        UNKNOWN = 0,
        FRACTION,
        DECIMAL
    }
}
