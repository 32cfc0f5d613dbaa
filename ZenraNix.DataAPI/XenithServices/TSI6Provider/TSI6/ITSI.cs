using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    /// <summary>
    /// This file contains supporting structures for TSI Lite and TSI Extended.
    /// These are generated from TSITest.h
    /// </summary>
    /// <remarks>
    /// last parsed version 9.0.4.1
    /// </remarks>

    /// <summary>
    /// Time Series Information
    /// </summary>
    enum TSI_IID
    {
        /// <summary>
        /// Members carry explicit numbers with gaps. The number, not the position, is each member's
        /// identity, so a new member needs its own value and existing ones must not be renumbered.
        /// </summary>
        LITE = 2,
        TABLE = 3,
        TIMESERIES_INFO = 4,
        ASSET = 7,
        TASFILTER = 9,
        YIELD = 11,
        GETCORRECTIONDATA = 29,
        GETRAWDATA = 30,
        GETDATASTREAM = 31,
        GETMERGEDATA = 32,
        VWAP = 38,
        CONNECTXML = 39,
        PARTIALFAILURE = 40,
    }

    /// <summary>
    /// OK (0) is the only success code. Errors sit in two blocks, 4097–4105 (0x1001–0x1009) and
    /// 8193–8203 (0x2001–0x200B), so the high bits tell the blocks apart.
    /// </summary>
    enum TSI_RESULT
    {
        OK = 0,
        ERR_INVALID_ID = 4097,
        ERR_INVALID_PARAM = 4098,
        ERR_TOOMANYREQUESTS = 4099,
        ERR_NOT_SUPPORTED = 4100,
        ERR_NO_SOCKET = 4101,
        ERR_PROGRAMMING = 4102,
        ERR_INVALID_SERVER = 4103,
        ERR_OUT_OF_MEMORY = 4104,
        ERR_CONNECT_FAIL = 4105,
        ERR_NOSUCHRIC = 8193,
        ERR_NOSUCHFEED = 8194,
        ERR_NOSUCHVIEW = 8195,
        ERR_NOSUCHINTERVAL = 8196,
        ERR_NOSUCHFACT = 8197,
        ERR_MAXRICS = 8198,
        ERR_NOTPERMISSIONED = 8199,
        ERR_NORESOURCES = 8200,
        ERR_INVALIDMESSAGE = 8201,
        ERR_NOSUCHCLIENT = 8202,
        ERR_OUTOFRANGE = 8203,
    }
    
    /// <summary>
    /// Backed by uint. UNKNOWN is 0, so a zero-initialised field reads as UNKNOWN rather than as a
    /// real type.
    /// </summary>
    enum TSI_TYPE : uint
    {
        UNKNOWN = 0,
        DATETIME = 1,
        REAL = 2,
        STRING = 3,
        INTEGER = 4,
    }
    
    enum TSI_TIMEZONE_FLAG
    {
        TZLOCAL = 0,
        TZGMT = 1,
        TZUSER = 2,
    }

    /// <summary>
    /// Values are separate bits, so both together give 3. With no Flags attribute, ToString of 3
    /// prints the number rather than the names.
    /// </summary>
    enum TSI_TSTYPE_DATA
    {
        DELAYED = 0x0001,
        HASUPDATES = 0x0002,
    }

    /// <summary>
    /// Values are implicit: Pre 0, Post 1, Normal 2, Undefined 3. A default value therefore means
    /// Pre, not Undefined, and reordering changes every number.
    /// </summary>
    enum TSI_SESSION_CLASSIFICATION : uint
    {
        Pre,
        Post,
        Normal,
        Undefined,
    }

    /// <summary>
    /// Time Series Feed flags
    /// </summary>
    [Flags]
    enum TSI_FEEDFLAGS : uint
    {
        /// <summary>
        /// Each member is a single bit, so feeds combine; for example REALTIME | HISTORIC = 0x6.
        /// </summary>
        DEFAULT = 0x0001,
        REALTIME = 0x0002,
        HISTORIC = 0x0004,
        USER = 0x0008,
    }

    /// <summary>
    /// Time Series Request time flags
    /// </summary>
    [Flags]
    enum TSI_REQTIME_FLAG : uint
    {
        TMTODAY = 0x0001,
        TMOPEN = 0x0002,
    }
     
    /// <summary>
    /// Time Series Interval
    /// </summary>
    enum TSI_INTERVAL_TYPE
    {
        /// <summary>
        /// Tick is 0, so default(TSI_INTERVAL_TYPE) is Tick.
        /// </summary>
        Tick = 0, // tick        
        Minute = 1, // minute
        Session = 2, // session
        Daily = 3, // daily
        Weekly = 4, // weekly
        Monthly = 5, // monthly
        Quarterly = 6, // quarterly
        Yearly = 7, // yearly
        TAS = 8, // Trade after sales
        TAQ = 9, // Time And Quote
        TASTAQ = 10, // Time And Quote and Trade after sales
        Corrections = 11, // Corrections
    }

    /// <summary>
    /// A zero-initialised TSI_INTERVAL is a tick interval with Length 0. Length is a ushort, which
    /// caps it at 65535.
    /// </summary>
    struct TSI_INTERVAL
    {
        public TSI_INTERVAL_TYPE Type;
        public ushort Length; // only applicable for tick and minute interval, for other intervals, this should be 0
    }

    [Flags]
    enum TSI_STATUS : uint
    {
        /// <summary>
        /// Point status bits combine; an edited valid point is VALID | EDITED = 0x3.
        /// </summary>
        VALID = 0x1,
        EDITED = 0x2,
        DELETED = 0x4,
        FILTERED_OUT = 0x8,
        HIGHLIGHT = 0x10,
        PRELIM = 0x20,
    }

    /// <summary>
    /// Time Series Request
    /// </summary>
    [Flags]
    enum TSI_REQFLAGS : uint
    {
        /// <summary>
        /// ALL_DATA is 0x3, meaning both LOAD and UPDATES. MAXIMUM (0x10000) needs more than 16
        /// bits, so the uint backing must stay. Bits 0x20 through 0x1000 are unassigned.
        /// </summary>
        LOAD = 0x0001,
        UPDATES = 0x0002,
        ALL_DATA = LOAD | UPDATES,
        USE_START = 0x0004,
        USE_END = 0x0008,
        USE_POINTS = 0x0010,
        CLEAR_TSICACHE = 0x2000,
        NOCORAX = 0x4000,
        NODESCALE = 0x8000,
        MAXIMUM = 0x10000,
    }

    /// <summary>
    /// Values are implicit, from LIVE 0 through LOADPARTIAL 8. New states go at the end so that
    /// earlier numbers stay fixed.
    /// </summary>
    enum TSI_REQUEST_STATUS
    {
        LIVE, // no new data or data from server, may have updates
        STALE, // no data from server and no updates after configurable timeout
        CLOSED, // request closed or 0 active users on this request
        RELOAD, // need to reload some request, either some servers or all servers went down and came back up. Need to reload This informs the user that the server went down and came back up, and requires a request reload
        BLENDING, // Blending following reconnection of failover
        PARTIALDATA, // Partial data received due to partial Timeout
        // Extended 9.0.8 feature
        // below are added notifications so the SDK consumer may respond accordingly.
        LOADFAILED, // load failed 
        LOADNOTPERMISSIONED, // Symbol is not permissioned.
        LOADPARTIAL, // partial data received, PAUSE LOAD.
    }

    /// <summary>
    /// Time Series View
    /// </summary>
    [Flags]
    enum TSI_VIEWFLAGS : uint
    {
        DEFAULT = 0x0001,
        DEFAULTPRICE = 0x0002,
        DEFAULTYIELD = 0x0004,
        STORED = 0x0008,
        RAW = 0x0010,
    }

    /// <summary>
    /// Time Series Feed
    /// </summary>
    enum TSI_VALUETYPE : uint
    {
        UNKNOWN = 0,
        DISCOUNT = 1,
        OPENINTEREST = 2,
        PRICE = 3,
        RATE = 4,
        TURNOVER = 5,
        VOLUME = 6,
        YIELD = 7,
    }

    /// <summary>
    /// Time Series Facts
    /// </summary>
    static class TSI_FACT
    {
        /// <summary>
        /// Every string equals its member name. A renamed member must keep its old string, since
        /// consts are compiled into each use.
        /// </summary>
        public const string VALUE = "VALUE";
        public const string OPEN = "OPEN";
        public const string HIGH = "HIGH";
        public const string LOW = "LOW";
        public const string CLOSE = "CLOSE";
        public const string COUNT = "COUNT";
        public const string VOLUME = "VOLUME";
        public const string CONTRIB_ID = "CONTRIB_ID";
        public const string TIMESTAMP = "TIMESTAMP";
        public const string STARTTIME = "STARTTIME";
        public const string ENDTIME = "ENDTIME";
        public const string BID = "BID";
        public const string BIDSIZE = "BIDSIZE";
        public const string ASK = "ASK";
        public const string ASKSIZE = "ASKSIZE";
        public const string FILTER_CAT = "FILTER_CAT";
        public const string FILTER_ACTION = "FILTER_ACTION";
        public const string FILTER_CODE1 = "FILTER_CODE1";
        public const string FILTER_CODE2 = "FILTER_CODE2";
        public const string FILTER_CODE3 = "FILTER_CODE3";
        public const string FILTER_CODE4 = "FILTER_CODE4";
        public const string EXCHTIME = "EXCHTIME";
        public const string ASKTIME = "ASKTIME";
        public const string BIDTIME = "BIDTIME";
        public const string ASK_CONTRIB_ID = "ASK_CONTRIB_ID";
        public const string EXCH_VWAP = "EXCH_VWAP";
        public const string EVENT_TIMESTAMP = "EVENT_TIMESTAMP";
        public const string PREV_SEQUENCE = "PREV_SEQUENCE";
        public const string REUTER_SEQUENCE = "REUTER_SEQUENCE";
        public const string CORRECTION_TYPE = "CORRECTION_TYPE";
        public const string PRINTBACK = "PRINTBACK";
        public const string ORG_VALUE = "ORG_VALUE";
        public const string ORG_COUNT = "ORG_COUNT";
        public const string ORG_TIMESTAMP = "ORG_TIMESTAMP";
        public const string ORG_SEQUENCE = "ORG_SEQUENCE";
        public const string EXCH_SEQUENCE = "EXCH_SEQUENCE";
        public const string BROKERID = "BROKERID";
        public const string VENUEID = "VENUEID";
        public const string VWAP = "VWAP";
        public const string TASRECTYPE = "TASRECTYPE";
        public const string TURNOVER = "TURNOVER";
        public const string TAG = "TAG";
        public const string ORG_TAG = "ORG_TAG";
    }

    /// <summary>
    /// Time Series Callback Data
    /// </summary>
    enum TSI_MSG
    {
        // Error codes.
        UNSUPPORTED = 0x0001,
        /// <summary>
        /// The high nibble groups messages: 0x1xxx connection, 0x2xxx feeds, 0x3xxx views, 0x4xxx
        /// data and corrections, 0x6xxx time-series lists, 0x9xxx assets and asset lists, and
        /// 0xAxxx yield.
        /// </summary>
        DONE = 0x0002,
        /* Extended
         Indicates change in status of the TSI system such as becuming reconnected TSI system becomes connected to the Xenith service*/
        STATUS_CHANGE = 0x0003,

        // The system has successfully connected to the feed/server
        CONNECTED = 0x1000,
        // Trying to connect to the feed/server
        CONNECTING = 0x1001,
        // Response to a TSIGetFeeds function
        GET_FEEDS = 0x2000,
        // Indicates a new feed is available to connect to. Sent in response to a variety of events, i.e. ServerDirectoryChanged event
        FEED_ADD = 0x2001,       // new or reinstated after downtime
        FEED_REMOVE = 0x2002,    // removed or very long downtime
        FEED_UPDATE = 0x2003,
        // Indicates a communication to establilsh connection to the feed. This is sent when TSISession::Connect is called for a new session.
        FEED_COMMS_UP = 0x2004,
        // Indicates a failure to establish or close down a network connection to the feed.  Used to be TSIMSG_STATUS_DOWN
        FEED_COMMS_DOWN = 0x2005,
        // Response to a TSIGetViews function
        GET_VIEWLIST = 0x3000,   // reply to GetViews
        // Response to a TSIGetData function
        GET_DATA = 0x4000,       // reply to GetData

        // Pure post notification messages
        DATA_LOAD_START = 0x4001,
        /// <summary>
        /// Load messages follow the pattern START = base+1, LOAD = base+2, END = base+3; here base
        /// is 0x4000.
        /// </summary>
        DATA_LOAD = 0x4002,
        // Used to indicate successful completion of Time Series Interval Requests
        DATA_LOAD_END = 0x4003,
        DATA_UPDATE_LAST = 0x4004,
        DATA_NEW_POINT = 0x4005,
        /// <summary>
        /// Corrections occupy 0x4012–0x4015, set apart from the 0x4001–0x4005 data run.
        /// </summary>
        CORRECTION_START = 0x4012, // 16402
        CORRECTION_LOAD = 0x4013, // 16403
        /// Signals the end of data load notification for TSI_TSIFLAG_TICK_DATA_CORRECTION requests.
        CORRECTION_LOAD_END = 0x4014, // 16404
        /// Signals that a new data point arrived.
        CORRECTION_NEWPOINT = 0x4015, // 16405
        // Notification to indicate a change in the metadata of a TimeSeries from Delayed to Realtime or vice versa. In extreme circumstances, TS could also switch from V1 Realtime source to V3 Alarm/Redialled Source. Metadata can be getted using TSIGetItemInfo API by passing iid as TSIIID_DATATYPE. The return value of TSIGetItemInfo can be TSI_TSTYPE_DATA_DELAYED or TSI_TSTYPE_DATA_HASUPDATES.
        DATA_TSTYPE = 0x4016, // 16406

        TSI_MSG_DATA_RESPONSE = 0x5000, // 20480
        // Response to a TSIGetTimeSeriesList function. Indicates the start of Time Series
        GET_TIMESERIESLIST = 0x6000,
        // Indicates the start of Time Series.
        TIMESERIES_LOAD_START = 0x6001,
        // Time series Load.
        TIMESERIES_LOAD = 0x6002,
        // Ended the Time Series Load.
        TIMESERIES_LOAD_END = 0x6003,
        // Time series Add.
        TIMESERIES_ADD = 0x6004,
        // Time series Delete.
        TIMESERIES_DELETE = 0x6005,

        // Response to a TSIGetAssetData function
        OPEN_ASSET_STATUS = 0x9000,
        // Indicates the start of asset Load.
        ASSET_LOAD_START = 0x9001,
        // Asset data.
        ASSET_LOAD_DATA = 0x9002,
        // Ended the Asset Load.
        ASSET_LOAD_END = 0x9003,
        // Updated asset data
        ASSET_UPDATE = 0x9004,
        // Either TSI timed out with a failure or Xenith service notified us that asset has changed and needs reloading.  Send reload command.
        RELOAD_ASSET_STATUS = 0x9100,

        // Response to a TSIGetAssetListData function
        OPEN_ASSETLIST_STATUS = 0x9300,
        // List of available assets on the back end.
        ASSETLIST_LOAD_START = 0x9301,
        // List of available assets on the back end.
        ASSETLIST_LOAD_DATA = 0x9302,
        // Ended the Asset list Load.
        ASSETLIST_LOAD_END = 0x9303,
        // Asset list update.
        ASSETLIST_UPDATE = 0x9304,
        // Either TSI timed out with a failure or Xenith service notified us that asset has changed and needs reloading.  Send reload command.
        RELOAD_ASSETLIST_STATUS = 0x9600,
        // Response to a TSIGetDataUsingYield function
        GET_YIELD = 0xA000,
        // Notification that Yield time series load has started
        YIELD_LOAD_START = 0xA001,
        /// <summary>
        /// Yield messages reuse the data offsets, so 0xA001–0xA005 line up with 0x4001–0x4005.
        /// </summary>
        YIELD_LOAD = 0xA002,
        // Notification that Yield time series load has finished
        YIELD_LOAD_END = 0xA003,
        // Notification that last update data point has happened
        YIELD_UPDATE_LAST = 0xA004,
        // Notification that a new data point has been added
        YIELD_NEW_POINT = 0xA005,
    }

    // Asset Item
    enum TSI_ASSET_ITEM : uint
    {
        /// <summary>
        /// Item codes have gaps (there is no 6, 7, 9 or 10), so each value is an identity, not a
        /// position.
        /// </summary>
        TRADINGUNITS = 5,
        RICNAME = 8,
        RECTYPE = 11,
        HOLIDAYS = 12,
        NOTES = 13,
        EXCHANGE = 14,
        CURRENCY = 15,
        TIMEZONE = 16,
        UNIT = 18,
        UNITCFS = 19,
        MATDATE = 21,
        EXPDATE = 22,
        BONDTYPE = 23,
        INSTRTYPE = 24,
        MARKETSECTOR = 25,
        ECONDATA = 26,
        LOCALLANGNAME = 29,
        LOCALLANGID = 33,
        QUALIFIER = 36,
        TRADINGSESSIONHISTORY = 39,
        TRADINGSESSIONHISTORY_2 = 40,
    }

    enum TSI_WEEKDAY : uint
    {
        /// <summary>
        /// Sunday 0 through Saturday 6 is the same numbering as System.DayOfWeek, so a cast between
        /// the two keeps the day.
        /// </summary>
        SUNDAY = 0x0,
        MONDAY = 0x1,
        TUESDAY = 0x2,
        WEDNESDAY = 0x3,
        THURSDAY = 0x4,
        FRIDAY = 0x5,
        SATURDAY = 0x6,
    }

    enum TSI_AITEM_HOLIDAY_TYPE
    {
        FEED,
        USER
    }

    [Flags]
    enum TSI_AITEM_TRADINGSESSIONHISTORY_SESSION_SET_MASK : uint
    {
        /// <summary>
        /// ALL is 0x7, with all three bits set.
        /// </summary>
        VALIDFROM = 0x1,
        VALIDTO = 0x2,
        SPECIALDAY = 0x4,
        ALL = VALIDFROM | VALIDTO | SPECIALDAY
    }

    [Flags]
    enum TSI_AITEM_TRADINGSESSIONHISTORY_TRADEDAY_MASK : uint
    {
        /// <summary>
        /// Unlike TSI_WEEKDAY, the bits start at Monday: Monday is 0x1 and Sunday 0x40, so a
        /// weekday number is not a shift count here. ALL is 0x7F.
        /// </summary>
        MONTRADEFOR = 0x1,
        TUETRADEFOR = 0x2,
        WEDTRADEFOR = 0x4,
        THUTRADEFOR = 0x8,
        FRITRADEFOR = 0x10,
        SATTRADEFOR = 0x20,
        SUNTRADEFOR = 0x40,
        ALL = MONTRADEFOR | TUETRADEFOR | WEDTRADEFOR | THUTRADEFOR | FRITRADEFOR | SATTRADEFOR | SUNTRADEFOR
    }

    enum TSI_AITEM_PERIODICITY : uint
    {
        NONE = 0,
        WEEKLY = 1,
        MONTHLY = 2,
        QUARTERLY = 3,
        YEARLY = 4,
    }

    enum TSI_AITEM_INSTRTYPE : uint
    {
        /// <summary>
        /// NONE is 13, not 0, so a zero-initialised value reads as CASH.
        /// </summary>
        CASH = 0, // cash instruments e.g. CURRENCY
        CASH_OPT = 1, // cash instruments e.g. CURRENCY options
        MARKET_INDEX = 2, // Market indexes e.g. indexes (not tradable)
        SPREAD_DATA = 3, // Spread data e.g. RIC_SPREAD_INDEX (not tradable)
        FUTURES = 4, // Various futures
        FUTURES_OPT = 5, // Various futures options
        MARKET_STATS = 6, // Market statistics (not tradable), obsolete no longer used
        FUND = 7, // Instruments which represent a fund e.g. MUTUAL fund, hedge fund
        TIMESERIES_DATA = 8, // Various TIME Series (e.g. GOLD AM or MICEX indexes)
        LINK_RECORD = 9, // Equity underlying objects
        LARGE_PG = 10, // Large PG
        SMALL_MON_PG = 11, // Small monthly PG
        SMALL_NON_MON_PG = 12, // Small non monthly PG
        NONE = 13
    }

    enum TSI_AITEM_MRKTTYPE : uint
    {
        /// <summary>
        /// NONE is 13, so a zero-initialised value reads as FOREX.
        /// </summary>
        FOREX = 0,
        MONEY_MKTS = 1,
        TREAS_DEBT = 2,
        SOV_DEBT = 3,
        MORTGAGE_DEBT = 4,
        CORP_DEBT = 5,
        EQUITY = 6,
        EQUITY_LINKED = 7,
        ENERGY = 8,
        COMMOD_S = 9,
        COMMOD_B = 10,
        COMMOD_P = 11,
        COMMOD_G = 12,
        NONE = 13
    }
    
    enum TSI_AITEM_CONSOLIDATION : uint
    {
        /// <summary>
        /// Implicit values are NONE 0, LAST 1 and SUM 2.
        /// </summary>
        NONE = 0,
        LAST,
        SUM
    }

    // Asset List
    enum TSI_ALIST_UNIT_CATEGORY : uint
    {
        NONE = 0,
        VOLUME = 1,
        WEIGHT = 2,
        LENGTH = 3,
        ENERGY = 4,
        CUBIC_M_DAY = 5,
        INDEX = 6,
        TIME = 7,
        PERCENT = 8,
        UNIT = 9
    }

    enum TSI_ALIST_CURY_BASETYPE : uint
    {
        VARIABLE = 0,
        FRACTION = 1,
        MULTIPLE = 2
    }
}
