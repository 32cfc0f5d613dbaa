// STAND-IN, not the real thing: the data structs of the interop facade of the desktop's native
// TSI6 time-series library (TSI6.DLL), which cannot be had here. IntPtr payloads are opaque
// handles (GCHandle) that TSIMarshal and the (IntPtr) constructors read back.
using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    internal delegate void TSI_CALLBACK(uint requestID, TSI_MSG msg, TSI_RESULT status, IntPtr ipData, IntPtr tag);

    internal struct TSI_DATETIME
    {
        public DateTime DateTime;
    }

    internal struct TSI_TIMEZONE
    {
        public TSI_TIMEZONE_FLAG Flag;
        public string TimeZone;
    }

    internal struct TSI_REQTIME
    {
        public DateTime DateTime;
        public TSI_REQTIME_FLAG Flags;
        public TSI_TIMEZONE Timezone;
    }

    internal struct TSI_RICFEED
    {
        public string Feed;
        public string Name;
    }

    internal struct TSI_REQINFO
    {
        public TSI_REQFLAGS Flags;
        public uint Points;
        public TSI_REQTIME Start;
        public TSI_REQTIME End;
        public TSI_TIMEZONE Timezone;
        public TSI_INTERVAL Interval;
        public string View;
        public TSI_RICFEED RicFeed;
        public IntPtr Filter;

        /// <summary>Releases what the request holds (the request is copied by GetData).</summary>
        public void Dispose()
        {
            this = default(TSI_REQINFO);
        }
    }

    internal class TSI_CONNECTINFOXML
    {
        public string Client;
        public string ClientId;
        public string Configuration;
    }

    internal struct TSI_ASSET_REQINFO
    {
        public string Ric;
        public string Feed;
        public IntPtr TypeList;
    }

    internal struct TSI_ASSETLIST_REQINFO
    {
        public TSI_ASSETLIST_REQTYPE Type;
        public uint Mask;
    }

    internal struct TSI_ASSETLIST_VALUE
    {
        public IntPtr Data;
    }

    internal struct TSI_FEEDITEM
    {
        public string Name;
        public uint State;
    }

    internal struct TSI_FEEDITEM_ARRAY
    {
        public TSI_FEEDITEM[] Items;

        public TSI_FEEDITEM_ARRAY(IntPtr pointer)
        {
            Items = TSIMarshal.PtrToStructure<TSI_FEEDITEM[]>(pointer) ?? new TSI_FEEDITEM[0];
        }
    }

    internal struct TSI_VIEWINFO
    {
        public string Name;
        public string LongDesc;
        public string ShortDesc;
        public TSI_VIEWFLAGS Flags;
        public IntPtr IntervalList;
        public uint IntervalCount;
    }

    internal struct TSI_VIEWLIST
    {
        public TSI_VIEWINFO[] Items;

        public TSI_VIEWLIST(IntPtr pointer)
        {
            Items = TSIMarshal.PtrToStructure<TSI_VIEWINFO[]>(pointer) ?? new TSI_VIEWINFO[0];
        }
    }

    internal struct TSI_INTERVALINFO
    {
        public TSI_INTERVAL Interval;
        public bool AllMultiples;
        public IntPtr FactList;
        public uint FactCount;
    }

    internal struct TSI_INTERVALINFO_LIST
    {
        public TSI_INTERVALINFO[] Items;

        public TSI_INTERVALINFO_LIST(IntPtr pointer, uint count)
        {
            Items = TSIMarshal.ReadArray<TSI_INTERVALINFO>(pointer, count);
        }
    }

    internal struct TSI_DATERANGE
    {
        public TSI_DATETIME StartTime;
        public TSI_DATETIME EndTime;
    }

    internal struct TSI_FACTINFO
    {
        public string Name;
        public string Description;
        public double ScalingFactor;
        public TSI_DATERANGE DataRange;
        public TSI_TYPE Type;
        public TSI_VALUETYPE ValueType;
        public IntPtr ExtendedInfo;
    }

    internal struct TSI_FACTINFO_LIST
    {
        public TSI_FACTINFO[] Items;

        public TSI_FACTINFO_LIST(IntPtr pointer, uint count)
        {
            Items = TSIMarshal.ReadArray<TSI_FACTINFO>(pointer, count);
        }
    }

    internal struct TSI_DISPLAYUNITS
    {
        public TSI_DISPLAYUNIT_FORMAT Format;
        public double Value;
    }

    internal struct TSI_FACTINFO_EX
    {
        public TSI_DISPLAYUNITS ScaledDisplayUnits;
        public TSI_DISPLAYUNITS UnscaledDisplayUnits;
    }

    /// <summary>One asset item (ASSET_LOAD_DATA / ASSET_UPDATE); only the member of <see cref="Type"/> is set.</summary>
    internal struct TSI_ASSETVALUE
    {
        public TSI_ASSETVALUE(IntPtr pointer)
        {
            this = TSIMarshal.PtrToStructure<TSI_ASSETVALUE>(pointer);
        }

        public TSI_ASSET_ITEM Type { get; set; }
        public string LongName { get; set; }
        public IntPtr Holidays { get; set; }
        public string Notes { get; set; }
        public string Exchange { get; set; }
        public string Currency { get; set; }
        public string Timezone { get; set; }
        public int Unit { get; set; }
        public IntPtr UnitConversions { get; set; }
        public DateTime? MaturityDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public TSI_AITEM_INSTRTYPE InstrumentType { get; set; }
        public TSI_AITEM_MRKTTYPE MarketSector { get; set; }
        public IntPtr EconomicData { get; set; }
        public string LocalName { get; set; }
        public ushort LanguageId { get; set; }
        public IntPtr TradingSessionHistory { get; set; }
        public IntPtr TradingSessionHistory_2 { get; set; }
    }

    internal struct TSI_AITEM_HOLIDAY
    {
        public TSI_DATETIME Start;
        public TSI_DATETIME End;
        public bool IsWholeDay;
    }

    internal struct TSI_AITEM_HOLIDAY_LIST
    {
        public TSI_AITEM_HOLIDAY[] Items;

        public TSI_AITEM_HOLIDAY_LIST(IntPtr pointer)
        {
            Items = TSIMarshal.PtrToStructure<TSI_AITEM_HOLIDAY[]>(pointer) ?? new TSI_AITEM_HOLIDAY[0];
        }
    }

    internal struct TSI_AITEM_UNITCONV_LIST
    {
        public TSI_AITEM_UNITCONV[] Items;

        public TSI_AITEM_UNITCONV_LIST(IntPtr pointer)
        {
            Items = TSIMarshal.PtrToStructure<TSI_AITEM_UNITCONV[]>(pointer) ?? new TSI_AITEM_UNITCONV[0];
        }
    }

    internal struct TSI_AITEM_AGENCY
    {
        public int IsPreliminary;
        public int PreliminaryId;
        public string Name;
    }

    internal class TSI_AITEM_ECONDATA
    {
        public int BaseYear;
        public TSI_AITEM_PERIODICITY Period;
        public TSI_AITEM_CONSOLIDATION Consolidation;
        public TSI_AITEM_AGENCY[] AgencyList;
    }

    /// <summary>One trading session: from StartDay/StartTime to EndDay/EndTime (exchange time), trading for the days in TradeDays.</summary>
    internal struct TSI_AITEM_TRADINGSESSION
    {
        public TSI_WEEKDAY StartDay;
        public TSI_WEEKDAY EndDay;
        public TimeSpan StartTime;
        public TimeSpan EndTime;
        public TSI_AITEM_TRADINGSESSIONHISTORY_TRADEDAY_MASK TradeDays;
        public TSI_SESSION_CLASSIFICATION Classification;
    }

    /// <summary>A set of sessions valid from ValidFrom to ValidTo, or on SpecialDay only; Mask says which of the three are set.</summary>
    internal struct TSI_AITEM_TRADINGSESSIONSET
    {
        public TSI_AITEM_TRADINGSESSIONHISTORY_SESSION_SET_MASK Mask;
        public TSI_DATETIME ValidFrom;
        public TSI_DATETIME ValidTo;
        public TSI_DATETIME SpecialDay;
        public string TimeZone;
        public TSI_AITEM_TRADINGSESSION[] Sessions;
    }

    /// <summary>TRADINGSESSIONHISTORY: the session sets of an instrument (Classification is Undefined in this version).</summary>
    internal class TSI_AITEM_TRADINGSESSIONHISTORY
    {
        public TSI_AITEM_TRADINGSESSIONSET[] Sets;

        public TSI_AITEM_TRADINGSESSIONHISTORY(IntPtr pointer)
        {
            Sets = TSIMarshal.PtrToStructure<TSI_AITEM_TRADINGSESSIONSET[]>(pointer) ?? new TSI_AITEM_TRADINGSESSIONSET[0];
        }
    }

    /// <summary>TRADINGSESSIONHISTORY_2: as version 1, with each session's Classification (pre, normal, post).</summary>
    internal class TSI_AITEM_TRADINGSESSIONHISTORY_2 : TSI_AITEM_TRADINGSESSIONHISTORY
    {
        public TSI_AITEM_TRADINGSESSIONHISTORY_2(IntPtr pointer) : base(pointer)
        {
        }
    }

    internal struct TSI_ALIST_EXCHANGE
    {
        public string ShortName;
        public string LongName;
        public string Suffix;
    }

    internal struct TSI_ALIST_CURY_BASEREL
    {
        public TSI_ALIST_CURY_BASETYPE Type;
        public double Factor;
    }

    internal struct TSI_ALIST_CURRENCY
    {
        public string ShortName;
        public string Ric;
        public string LongName;
        public int IsPrimary;
        public int IsQuotedAgainst;
        public string BaseCurrency;
        public TSI_ALIST_CURY_BASEREL BaseRel;
    }

    internal struct TSI_ALIST_UNIT
    {
        public int UnitType;
        public TSI_ALIST_UNIT_CATEGORY Category;
        public string LongName;
        public string ShortName;
        public int BaseType;
        public double BaseCf;
    }

    /// <summary>A time zone; offsets in minutes from GMT.</summary>
    internal struct TSI_ALIST_TIMEZONE
    {
        public string ShortName;
        public string LongName;
        public int GmtOffset;
        public int HasSummerTime;
        public int SummerOffset;
        public TSI_DATETIME SummerStart;
        public TSI_DATETIME SummerEnd;
    }
}

/// <summary>The native TSI table: ten function pointers (the order of TSI_ITABLE_UM), filled by Module1.CopyTsiTable.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _TSI_ITABLE
{
    public void* GetRows;
    public void* GetColumns;
    public void* GetColumnForFact;
    public void* GetFactForColumn;
    public void* GetTypeForColumn;
    public void* GetStatus;
    public void* GetReal;
    public void* GetInteger;
    public void* GetString;
    public void* GetTimestamp;
}

/// <summary>The native TSI date-time: year, month, day, hour, minute, second, millisecond.</summary>
[StructLayout(LayoutKind.Explicit, Size = 10)]
internal struct _TSI_DATETIME
{
    [FieldOffset(0)] public short Year;
    [FieldOffset(2)] public sbyte Month;
    [FieldOffset(3)] public sbyte Day;
    [FieldOffset(4)] public sbyte Hour;
    [FieldOffset(5)] public sbyte Minute;
    [FieldOffset(6)] public sbyte Second;
    [FieldOffset(8)] public short Millisecond;
}
