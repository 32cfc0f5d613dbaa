/*
 * COM-visible, data-contract enum of market sectors, numbered implicitly upward from Forex = 0 and
 * ending with None.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
    [ComVisible(true)]
    [Guid("F90F0883-2D50-41BE-B99B-6BFEE168EF8B")]
    [DataContract]
    public enum MarketSector
    {
        [EnumMember]
        Forex = 0,
        [EnumMember]
        MoneyMarkets,
        [EnumMember]
        TreasuryDebt,
        [EnumMember]
        SovereignDebt,
        [EnumMember]
        MortgageDebt,
        [EnumMember]
        CorporateDebt,
        [EnumMember]
        Equity,
        [EnumMember]
        EquityLink,
        [EnumMember]
        Energy,
        [EnumMember]
        CommoditySofts,
        [EnumMember]
        CommodityBaseMetals,
        [EnumMember]
        CommodityPreciousMetals,
        [EnumMember]
        CommodityGrainAndOilseeds,
        /// <summary>
        /// None comes last, so its value is 13 rather than 0, and a default MarketSector is Forex,
        /// not None; inserting a member earlier shifts this value.
        /// </summary>
        [EnumMember]
        None
    }
}
