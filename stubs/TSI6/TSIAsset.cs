// STAND-IN, not the real thing: the asset interfaces of the interop facade of the desktop's native
// TSI6 library (TSI_IASSET, TSI_IASSETTYPELIST_HELPER): instrument details and the lists of
// exchanges, currencies, units and time zones, read from the files in stubs/data/tsi/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    internal sealed class TSI_IASSETTYPELIST_HELPER
    {
        public TSI_RESULT CreateEmptyList(ref IntPtr list)
        {
            list = GCHandle.ToIntPtr(GCHandle.Alloc(new List<TSI_ASSET_ITEM>()));
            return TSI_RESULT.OK;
        }

        public TSI_RESULT AddAssetType(ref IntPtr list, TSI_ASSET_ITEM item)
        {
            var items = TSIMarshal.PtrToStructure<List<TSI_ASSET_ITEM>>(list);
            if (items == null)
            {
                return TSI_RESULT.ERR_INVALID_PARAM;
            }
            if (!items.Contains(item))
            {
                items.Add(item);
            }
            return TSI_RESULT.OK;
        }

        public TSI_RESULT DeleteList(ref IntPtr list)
        {
            if (list == IntPtr.Zero)
            {
                return TSI_RESULT.ERR_INVALID_PARAM;
            }
            GCHandle.FromIntPtr(list).Free();
            list = IntPtr.Zero;
            return TSI_RESULT.OK;
        }
    }

    internal sealed class TSI_IASSET
    {
        private static TSIData Data
        {
            get
            {
                return TSI6Module.Data;
            }
        }

        public TSI_RESULT GetHelper(out TSI_IASSETTYPELIST_HELPER helper)
        {
            return TSI6Module.QueryInterface(out helper) ? TSI_RESULT.OK : TSI_RESULT.ERR_NOT_SUPPORTED;
        }

        public TSI_RESULT Close(uint requestId)
        {
            return TSI6Module.Close(requestId);
        }

        /// <summary>An instrument's details: OPEN_ASSET_STATUS (ERR_NOSUCHFEED/RIC), ASSET_LOAD_START, one ASSET_LOAD_DATA per requested item it has, ASSET_LOAD_END.</summary>
        public TSI_RESULT OpenAsset(uint connectionId, TSI_CALLBACK callback, out uint requestId, TSI_ASSET_REQINFO info, IntPtr tag)
        {
            requestId = 0;
            var items = TSIMarshal.PtrToStructure<List<TSI_ASSET_ITEM>>(info.TypeList);
            if (!TSI6Module.IsConnection(connectionId))
            {
                return TSI_RESULT.ERR_INVALID_ID;
            }
            if (items == null)
            {
                return TSI_RESULT.ERR_INVALID_PARAM;
            }
            var request = TSI6Module.NewRequest(connectionId, callback, tag, "asset");
            requestId = request.Id;
            lock (TSI6Module.Sync)
            {
                var instrument = Data.Instrument(info.Ric);
                TSI_RESULT status = Data.Feed(info.Feed) == null ? TSI_RESULT.ERR_NOSUCHFEED : instrument == null ? TSI_RESULT.ERR_NOSUCHRIC : TSI_RESULT.OK;
                request.Post(TSI_MSG.OPEN_ASSET_STATUS, status);
                if (status != TSI_RESULT.OK)
                {
                    return TSI_RESULT.OK;
                }
                request.Post(TSI_MSG.ASSET_LOAD_START, TSI_RESULT.OK);
                foreach (var item in items.ToList())
                {
                    var pins = new TSIPins();
                    var value = Item(instrument, item, pins);
                    if (value != null)
                    {
                        request.Post(TSI_MSG.ASSET_LOAD_DATA, TSI_RESULT.OK, value.Value, pins);
                    }
                }
                request.Post(TSI_MSG.ASSET_LOAD_END, TSI_RESULT.OK);
            }
            return TSI_RESULT.OK;
        }

        /// <summary>One asset item from the instrument's row; null when the data has no such item.</summary>
        private static TSI_ASSETVALUE? Item(Dictionary<string, string> instrument, TSI_ASSET_ITEM item, TSIPins pins)
        {
            var value = new TSI_ASSETVALUE { Type = item };
            switch (item)
            {
                case TSI_ASSET_ITEM.RICNAME:
                    value.LongName = instrument["name"];
                    break;
                case TSI_ASSET_ITEM.NOTES:
                    value.Notes = instrument["notes"];
                    break;
                case TSI_ASSET_ITEM.EXCHANGE:
                    value.Exchange = instrument["exchange"];
                    break;
                case TSI_ASSET_ITEM.CURRENCY:
                    value.Currency = instrument["currency"];
                    break;
                case TSI_ASSET_ITEM.TIMEZONE:
                    value.Timezone = instrument["timezone"];
                    break;
                case TSI_ASSET_ITEM.UNIT:
                    value.Unit = TSIData.Int(instrument["unit"]);
                    break;
                case TSI_ASSET_ITEM.MATDATE:
                    value.MaturityDate = TSIData.Date(instrument["maturity"]);
                    break;
                case TSI_ASSET_ITEM.EXPDATE:
                    value.ExpiryDate = TSIData.Date(instrument["expiry"]);
                    break;
                case TSI_ASSET_ITEM.INSTRTYPE:
                    value.InstrumentType = TSIData.Enum<TSI_AITEM_INSTRTYPE>(instrument["type"]);
                    break;
                case TSI_ASSET_ITEM.MARKETSECTOR:
                    value.MarketSector = TSIData.Enum<TSI_AITEM_MRKTTYPE>(instrument["sector"]);
                    break;
                case TSI_ASSET_ITEM.LOCALLANGNAME:
                    value.LocalName = instrument["localname"];
                    break;
                case TSI_ASSET_ITEM.LOCALLANGID:
                    value.LanguageId = (ushort)TSIData.Int(instrument["langid"]);
                    break;
                case TSI_ASSET_ITEM.HOLIDAYS:
                    // "2025-01-01" is a whole day; "2025-12-24 13:00-16:30" part of a day (exchange time)
                    value.Holidays = pins.Pin(TSIData.Words(instrument["holidays"], ';').Select(holiday =>
                    {
                        string[] words = TSIData.Words(holiday);
                        DateTime day = TSIData.Date(words[0]).Value;
                        string[] hours = words.Length > 1 ? words[1].Split('-') : null;
                        return new TSI_AITEM_HOLIDAY
                        {
                            Start = new TSI_DATETIME { DateTime = hours == null ? day : day + TimeSpan.Parse(hours[0]) },
                            End = new TSI_DATETIME { DateTime = hours == null ? day.AddDays(1) : day + TimeSpan.Parse(hours[1]) },
                            IsWholeDay = hours == null
                        };
                    }).ToArray());
                    break;
                case TSI_ASSET_ITEM.UNITCFS:
                    // conversions from the instrument's unit to each unit of the same category, through their base factors
                    var unit = TSIData.Find(Data.Units, "id", instrument["unit"]);
                    if (unit == null)
                    {
                        return null;
                    }
                    value.UnitConversions = pins.Pin(Data.Units
                        .Where(other => other != unit && other["category"] == unit["category"] && other["base"] == unit["base"])
                        .Select(other => new TSI_AITEM_UNITCONV
                        {
                            Type = TSIData.Int(unit["id"]),
                            PerType = TSIData.Int(other["id"]),
                            Factor = TSIData.Real(unit["factor"]) / TSIData.Real(other["factor"])
                        }).ToArray());
                    break;
                case TSI_ASSET_ITEM.ECONDATA:
                    // "base year;periodicity;consolidation;agency:preliminary:id;..."
                    string[] economic = TSIData.Words(instrument["econ"], ';');
                    if (economic.Length == 0)
                    {
                        return null;
                    }
                    value.EconomicData = pins.Pin(new TSI_AITEM_ECONDATA
                    {
                        BaseYear = TSIData.Int(economic[0]),
                        Period = TSIData.Enum<TSI_AITEM_PERIODICITY>(economic[1]),
                        Consolidation = TSIData.Enum<TSI_AITEM_CONSOLIDATION>(economic[2]),
                        AgencyList = economic.Skip(3).Select(agency => agency.Split(':')).Select(agency => new TSI_AITEM_AGENCY
                        {
                            Name = agency[0],
                            IsPreliminary = TSIData.Int(agency[1]),
                            PreliminaryId = TSIData.Int(agency[2])
                        }).ToArray()
                    });
                    break;
                case TSI_ASSET_ITEM.TRADINGSESSIONHISTORY:
                    value.TradingSessionHistory = pins.Pin(TSIData.Sessions(instrument).Select(set =>
                    {
                        set.Sessions = set.Sessions.Select(session =>
                        {
                            session.Classification = TSI_SESSION_CLASSIFICATION.Undefined;
                            return session;
                        }).ToArray();
                        return set;
                    }).ToArray());
                    break;
                case TSI_ASSET_ITEM.TRADINGSESSIONHISTORY_2:
                    value.TradingSessionHistory_2 = pins.Pin(TSIData.Sessions(instrument));
                    break;
                default:
                    return null;
            }
            return value;
        }

        /// <summary>A list of exchanges, time zones, currencies or units: OPEN_ASSETLIST_STATUS, ASSETLIST_LOAD_START, one ASSETLIST_LOAD_DATA
        /// per entry (only the fields in the mask are filled), ASSETLIST_LOAD_END.</summary>
        public TSI_RESULT OpenAssetList(uint connectionId, TSI_CALLBACK callback, out uint requestId, TSI_ASSETLIST_REQINFO info, IntPtr tag)
        {
            requestId = 0;
            if (!TSI6Module.IsConnection(connectionId))
            {
                return TSI_RESULT.ERR_INVALID_ID;
            }
            var request = TSI6Module.NewRequest(connectionId, callback, tag, "assetlist");
            requestId = request.Id;
            Func<uint, bool> has = bit => (info.Mask & bit) != 0;
            lock (TSI6Module.Sync)
            {
                IEnumerable<object> entries;
                switch (info.Type)
                {
                    case TSI_ASSETLIST_REQTYPE.EXCHANGE:
                        entries = Data.Exchanges.Select(exchange => (object)new TSI_ALIST_EXCHANGE
                        {
                            ShortName = has((uint)TSI_ASSETLIST_EXCH_MASK.EXCHANGE) ? exchange["code"] : null,
                            LongName = has((uint)TSI_ASSETLIST_EXCH_MASK.LONGNAME) ? exchange["name"] : null,
                            Suffix = has((uint)TSI_ASSETLIST_EXCH_MASK.SUFFIX) ? exchange["suffix"] : null
                        });
                        break;
                    case TSI_ASSETLIST_REQTYPE.CURRENCY:
                        entries = Data.Currencies.Select(currency => (object)new TSI_ALIST_CURRENCY
                        {
                            ShortName = has((uint)TSI_ASSETLIST_CURY_MASK.CURRENCY) ? currency["code"] : null,
                            Ric = has((uint)TSI_ASSETLIST_CURY_MASK.RIC) ? currency["ric"] : null,
                            LongName = has((uint)TSI_ASSETLIST_CURY_MASK.LONGNAME) ? currency["name"] : null,
                            IsPrimary = has((uint)TSI_ASSETLIST_CURY_MASK.ISPRIMARY) ? TSIData.Int(currency["primary"]) : 0,
                            IsQuotedAgainst = has((uint)TSI_ASSETLIST_CURY_MASK.QUOTEDAGAINST) ? TSIData.Int(currency["quotedagainst"]) : 0,
                            BaseCurrency = has((uint)TSI_ASSETLIST_CURY_MASK.BASECUR) ? currency["base"] : null,
                            BaseRel = has((uint)TSI_ASSETLIST_CURY_MASK.BASEREL)
                                ? new TSI_ALIST_CURY_BASEREL
                                {
                                    Type = TSIData.Enum<TSI_ALIST_CURY_BASETYPE>(currency["basetype"]),
                                    Factor = TSIData.Real(currency["basefactor"])
                                }
                                : default(TSI_ALIST_CURY_BASEREL)
                        });
                        break;
                    case TSI_ASSETLIST_REQTYPE.UNIT:
                        entries = Data.Units.Select(unit => (object)new TSI_ALIST_UNIT
                        {
                            UnitType = TSIData.Int(unit["id"]),
                            Category = has((uint)TSI_ASSETLIST_UNIT_MASK.CATEGORY) ? TSIData.Enum<TSI_ALIST_UNIT_CATEGORY>(unit["category"]) : TSI_ALIST_UNIT_CATEGORY.NONE,
                            LongName = has((uint)TSI_ASSETLIST_UNIT_MASK.LONGNAME) ? unit["name"] : null,
                            ShortName = has((uint)TSI_ASSETLIST_UNIT_MASK.SHORTNAME) ? unit["short"] : null,
                            BaseType = has((uint)TSI_ASSETLIST_UNIT_MASK.BASETYPE) ? TSIData.Int(unit["base"]) : 0,
                            BaseCf = has((uint)TSI_ASSETLIST_UNIT_MASK.BASECF) ? TSIData.Real(unit["factor"]) : 0
                        });
                        break;
                    case TSI_ASSETLIST_REQTYPE.TIMEZONE:
                        entries = Data.Zones.Values.Select(zone => (object)new TSI_ALIST_TIMEZONE
                        {
                            ShortName = zone.Code,
                            LongName = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.LONGNAME) ? zone.Name : null,
                            GmtOffset = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.OFFSET) ? zone.Offset : 0,
                            HasSummerTime = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.SUMMERTIME) && zone.SummerStart != null ? 1 : 0,
                            SummerOffset = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.SUMMEROFFSET) ? zone.SummerOffset : 0,
                            SummerStart = new TSI_DATETIME
                            {
                                DateTime = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.SUMMSTARTTIME) && zone.SummerStart != null ? zone.SummerStart.Value : NAValues.Instance.DateTime
                            },
                            SummerEnd = new TSI_DATETIME
                            {
                                DateTime = has((uint)TSI_ASSETLIST_TIMEZONE_MASK.SUMMENDTIME) && zone.SummerEnd != null ? zone.SummerEnd.Value : NAValues.Instance.DateTime
                            }
                        });
                        break;
                    default:
                        request.Post(TSI_MSG.OPEN_ASSETLIST_STATUS, TSI_RESULT.ERR_INVALID_PARAM);
                        return TSI_RESULT.OK;
                }
                request.Post(TSI_MSG.OPEN_ASSETLIST_STATUS, TSI_RESULT.OK);
                request.Post(TSI_MSG.ASSETLIST_LOAD_START, TSI_RESULT.OK);
                foreach (object entry in entries)
                {
                    var pins = new TSIPins();
                    request.Post(TSI_MSG.ASSETLIST_LOAD_DATA, TSI_RESULT.OK, new TSI_ASSETLIST_VALUE { Data = pins.Pin(entry) }, pins);
                }
                request.Post(TSI_MSG.ASSETLIST_LOAD_END, TSI_RESULT.OK);
            }
            return TSI_RESULT.OK;
        }
    }
}
