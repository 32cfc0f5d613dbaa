// STAND-IN, not the real thing: the asset interfaces of the interop facade of the desktop's native
// TSI6 library (TSI_IASSET, TSI_IASSETTYPELIST_HELPER): instrument details and the lists of
// exchanges, currencies, units and time zones, read from the files in stubs/data/tsi/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    sealed class TSI_IASSETTYPELIST_HELPER
    {
        public TSI_RESULT CreateEmptyList(ref IntPtr list) { list = GCHandle.ToIntPtr(GCHandle.Alloc(new List<TSI_ASSET_ITEM>())); return TSI_RESULT.OK; }

        public TSI_RESULT AddAssetType(ref IntPtr list, TSI_ASSET_ITEM item)
        {
            var items = TSIMarshal.PtrToStructure<List<TSI_ASSET_ITEM>>(list);
            if (items == null) return TSI_RESULT.ERR_INVALID_PARAM;
            if (!items.Contains(item)) items.Add(item);
            return TSI_RESULT.OK;
        }

        public TSI_RESULT DeleteList(ref IntPtr list)
        {
            if (list == IntPtr.Zero) return TSI_RESULT.ERR_INVALID_PARAM;
            GCHandle.FromIntPtr(list).Free();
            list = IntPtr.Zero;
            return TSI_RESULT.OK;
        }
    }

    sealed class TSI_IASSET
    {
        static TSIData Data { get { return TSI6Module.Data; } }

        public TSI_RESULT GetHelper(out TSI_IASSETTYPELIST_HELPER helper) { return TSI6Module.QueryInterface(out helper) ? TSI_RESULT.OK : TSI_RESULT.ERR_NOT_SUPPORTED; }

        public TSI_RESULT Close(uint requestId) { return TSI6Module.Close(requestId); }

        /// <summary>An instrument's details: OPEN_ASSET_STATUS (ERR_NOSUCHFEED/RIC), ASSET_LOAD_START, one ASSET_LOAD_DATA per requested item it has, ASSET_LOAD_END.</summary>
        public TSI_RESULT OpenAsset(uint connectionId, TSI_CALLBACK callback, out uint requestId, TSI_ASSET_REQINFO info, IntPtr tag)
        {
            requestId = 0;
            var items = TSIMarshal.PtrToStructure<List<TSI_ASSET_ITEM>>(info.TypeList);
            if (!TSI6Module.IsConnection(connectionId)) return TSI_RESULT.ERR_INVALID_ID;
            if (items == null) return TSI_RESULT.ERR_INVALID_PARAM;
            var r = TSI6Module.NewRequest(connectionId, callback, tag, "asset");
            requestId = r.Id;
            lock (TSI6Module.Sync)
            {
                var inst = Data.Instrument(info.Ric);
                TSI_RESULT status = Data.Feed(info.Feed) == null ? TSI_RESULT.ERR_NOSUCHFEED : inst == null ? TSI_RESULT.ERR_NOSUCHRIC : TSI_RESULT.OK;
                r.Post(TSI_MSG.OPEN_ASSET_STATUS, status);
                if (status != TSI_RESULT.OK) return TSI_RESULT.OK;
                r.Post(TSI_MSG.ASSET_LOAD_START, TSI_RESULT.OK);
                foreach (var item in items.ToList())
                {
                    var pins = new TSIPins();
                    var v = Item(inst, item, pins);
                    if (v != null) r.Post(TSI_MSG.ASSET_LOAD_DATA, TSI_RESULT.OK, v.Value, pins);
                }
                r.Post(TSI_MSG.ASSET_LOAD_END, TSI_RESULT.OK);
            }
            return TSI_RESULT.OK;
        }

        /// <summary>One asset item from the instrument's row; null when the data has no such item.</summary>
        static TSI_ASSETVALUE? Item(Dictionary<string, string> inst, TSI_ASSET_ITEM item, TSIPins pins)
        {
            var v = new TSI_ASSETVALUE { Type = item };
            switch (item)
            {
                case TSI_ASSET_ITEM.RICNAME: v.LongName = inst["name"]; break;
                case TSI_ASSET_ITEM.NOTES: v.Notes = inst["notes"]; break;
                case TSI_ASSET_ITEM.EXCHANGE: v.Exchange = inst["exchange"]; break;
                case TSI_ASSET_ITEM.CURRENCY: v.Currency = inst["currency"]; break;
                case TSI_ASSET_ITEM.TIMEZONE: v.Timezone = inst["timezone"]; break;
                case TSI_ASSET_ITEM.UNIT: v.Unit = TSIData.Int(inst["unit"]); break;
                case TSI_ASSET_ITEM.MATDATE: v.MaturityDate = TSIData.Date(inst["maturity"]); break;
                case TSI_ASSET_ITEM.EXPDATE: v.ExpiryDate = TSIData.Date(inst["expiry"]); break;
                case TSI_ASSET_ITEM.INSTRTYPE: v.InstrumentType = TSIData.Enum<TSI_AITEM_INSTRTYPE>(inst["type"]); break;
                case TSI_ASSET_ITEM.MARKETSECTOR: v.MarketSector = TSIData.Enum<TSI_AITEM_MRKTTYPE>(inst["sector"]); break;
                case TSI_ASSET_ITEM.LOCALLANGNAME: v.LocalName = inst["localname"]; break;
                case TSI_ASSET_ITEM.LOCALLANGID: v.LanguageId = (ushort)TSIData.Int(inst["langid"]); break;
                case TSI_ASSET_ITEM.HOLIDAYS:
                    // "2025-01-01" is a whole day; "2025-12-24 13:00-16:30" part of a day (exchange time)
                    v.Holidays = pins.Pin(TSIData.Words(inst["holidays"], ';').Select(h =>
                    {
                        string[] w = TSIData.Words(h);
                        DateTime day = TSIData.Date(w[0]).Value;
                        string[] hm = w.Length > 1 ? w[1].Split('-') : null;
                        return new TSI_AITEM_HOLIDAY
                        {
                            Start = new TSI_DATETIME { DateTime = hm == null ? day : day + TimeSpan.Parse(hm[0]) },
                            End = new TSI_DATETIME { DateTime = hm == null ? day.AddDays(1) : day + TimeSpan.Parse(hm[1]) },
                            IsWholeDay = hm == null
                        };
                    }).ToArray());
                    break;
                case TSI_ASSET_ITEM.UNITCFS:
                    // conversions from the instrument's unit to each unit of the same category, through their base factors
                    var unit = TSIData.Find(Data.Units, "id", inst["unit"]);
                    if (unit == null) return null;
                    v.UnitConversions = pins.Pin(Data.Units.Where(u => u != unit && u["category"] == unit["category"] && u["base"] == unit["base"])
                        .Select(u => new TSI_AITEM_UNITCONV { Type = TSIData.Int(unit["id"]), PerType = TSIData.Int(u["id"]), Factor = TSIData.Real(unit["factor"]) / TSIData.Real(u["factor"]) }).ToArray());
                    break;
                case TSI_ASSET_ITEM.ECONDATA:
                    // "base year;periodicity;consolidation;agency:preliminary:id;..."
                    string[] e = TSIData.Words(inst["econ"], ';');
                    if (e.Length == 0) return null;
                    v.EconomicData = pins.Pin(new TSI_AITEM_ECONDATA
                    {
                        BaseYear = TSIData.Int(e[0]), Period = TSIData.Enum<TSI_AITEM_PERIODICITY>(e[1]), Consolidation = TSIData.Enum<TSI_AITEM_CONSOLIDATION>(e[2]),
                        AgencyList = e.Skip(3).Select(a => a.Split(':')).Select(a => new TSI_AITEM_AGENCY { Name = a[0], IsPreliminary = TSIData.Int(a[1]), PreliminaryId = TSIData.Int(a[2]) }).ToArray()
                    });
                    break;
                case TSI_ASSET_ITEM.TRADINGSESSIONHISTORY:
                    v.TradingSessionHistory = pins.Pin(TSIData.Sessions(inst).Select(s =>
                    {
                        s.Sessions = s.Sessions.Select(x => { x.Classification = TSI_SESSION_CLASSIFICATION.Undefined; return x; }).ToArray();
                        return s;
                    }).ToArray());
                    break;
                case TSI_ASSET_ITEM.TRADINGSESSIONHISTORY_2: v.TradingSessionHistory_2 = pins.Pin(TSIData.Sessions(inst)); break;
                default: return null;
            }
            return v;
        }

        /// <summary>A list of exchanges, time zones, currencies or units: OPEN_ASSETLIST_STATUS, ASSETLIST_LOAD_START, one ASSETLIST_LOAD_DATA
        /// per entry (only the fields in the mask are filled), ASSETLIST_LOAD_END.</summary>
        public TSI_RESULT OpenAssetList(uint connectionId, TSI_CALLBACK callback, out uint requestId, TSI_ASSETLIST_REQINFO info, IntPtr tag)
        {
            requestId = 0;
            if (!TSI6Module.IsConnection(connectionId)) return TSI_RESULT.ERR_INVALID_ID;
            var r = TSI6Module.NewRequest(connectionId, callback, tag, "assetlist");
            requestId = r.Id;
            Func<uint, bool> has = bit => (info.Mask & bit) != 0;
            lock (TSI6Module.Sync)
            {
                IEnumerable<object> entries;
                switch (info.Type)
                {
                    case TSI_ASSETLIST_REQTYPE.EXCHANGE:
                        entries = Data.Exchanges.Select(x => (object)new TSI_ALIST_EXCHANGE
                        {
                            ShortName = has((uint)TSI_ASSETLIST_EXCH_MASK.EXCHANGE) ? x["code"] : null,
                            LongName = has((uint)TSI_ASSETLIST_EXCH_MASK.LONGNAME) ? x["name"] : null,
                            Suffix = has((uint)TSI_ASSETLIST_EXCH_MASK.SUFFIX) ? x["suffix"] : null
                        });
                        break;
                    case TSI_ASSETLIST_REQTYPE.CURRENCY:
                        entries = Data.Currencies.Select(x => (object)new TSI_ALIST_CURRENCY
                        {
                            ShortName = has((uint)TSI_ASSETLIST_CURY_MASK.CURRENCY) ? x["code"] : null,
                            Ric = has((uint)TSI_ASSETLIST_CURY_MASK.RIC) ? x["ric"] : null,
                            LongName = has((uint)TSI_ASSETLIST_CURY_MASK.LONGNAME) ? x["name"] : null,
                            IsPrimary = has((uint)TSI_ASSETLIST_CURY_MASK.ISPRIMARY) ? TSIData.Int(x["primary"]) : 0,
                            IsQuotedAgainst = has((uint)TSI_ASSETLIST_CURY_MASK.QUOTEDAGAINST) ? TSIData.Int(x["quotedagainst"]) : 0,
                            BaseCurrency = has((uint)TSI_ASSETLIST_CURY_MASK.BASECUR) ? x["base"] : null,
                            BaseRel = has((uint)TSI_ASSETLIST_CURY_MASK.BASEREL)
                                ? new TSI_ALIST_CURY_BASEREL { Type = TSIData.Enum<TSI_ALIST_CURY_BASETYPE>(x["basetype"]), Factor = TSIData.Real(x["basefactor"]) } : default(TSI_ALIST_CURY_BASEREL)
                        });
                        break;
                    case TSI_ASSETLIST_REQTYPE.UNIT:
                        entries = Data.Units.Select(x => (object)new TSI_ALIST_UNIT
                        {
                            UnitType = TSIData.Int(x["id"]),
                            Category = has((uint)TSI_ASSETLIST_UNIT_MASK.CATEGORY) ? TSIData.Enum<TSI_ALIST_UNIT_CATEGORY>(x["category"]) : TSI_ALIST_UNIT_CATEGORY.NONE,
                            LongName = has((uint)TSI_ASSETLIST_UNIT_MASK.LONGNAME) ? x["name"] : null,
                            ShortName = has((uint)TSI_ASSETLIST_UNIT_MASK.SHORTNAME) ? x["short"] : null,
                            BaseType = has((uint)TSI_ASSETLIST_UNIT_MASK.BASETYPE) ? TSIData.Int(x["base"]) : 0,
                            BaseCf = has((uint)TSI_ASSETLIST_UNIT_MASK.BASECF) ? TSIData.Real(x["factor"]) : 0
                        });
                        break;
                    case TSI_ASSETLIST_REQTYPE.TIMEZONE:
                        entries = Data.Zones.Values.Select(z => (object)new TSI_ALIST_TIMEZONE
                        {
                            ShortName = z.Code,
                            LongName = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.LONGNAME) ? z.Name : null,
                            GmtOffset = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.OFFSET) ? z.Offset : 0,
                            HasSummerTime = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.SUMMERTIME) && z.SummerStart != null ? 1 : 0,
                            SummerOffset = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.SUMMEROFFSET) ? z.SummerOffset : 0,
                            SummerStart = new TSI_DATETIME { DateTime = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.SUMMSTARTTIME) && z.SummerStart != null ? z.SummerStart.Value : NAValues.Instance.DateTime },
                            SummerEnd = new TSI_DATETIME { DateTime = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.SUMMENDTIME) && z.SummerEnd != null ? z.SummerEnd.Value : NAValues.Instance.DateTime }
                        });
                        break;
                    default:
                        r.Post(TSI_MSG.OPEN_ASSETLIST_STATUS, TSI_RESULT.ERR_INVALID_PARAM);
                        return TSI_RESULT.OK;
                }
                r.Post(TSI_MSG.OPEN_ASSETLIST_STATUS, TSI_RESULT.OK);
                r.Post(TSI_MSG.ASSETLIST_LOAD_START, TSI_RESULT.OK);
                foreach (object entry in entries)
                {
                    var pins = new TSIPins();
                    r.Post(TSI_MSG.ASSETLIST_LOAD_DATA, TSI_RESULT.OK, new TSI_ASSETLIST_VALUE { Data = pins.Pin(entry) }, pins);
                }
                r.Post(TSI_MSG.ASSETLIST_LOAD_END, TSI_RESULT.OK);
            }
            return TSI_RESULT.OK;
        }
    }
}
