using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Represents an instrument.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("C68C1109-B9AA-4B96-9CFD-8C86AAE7FC98")]
    public interface IInstrument
    {
        /// <summary>
        /// Get the instrument name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the instrument currency.
        /// </summary>
        string Currency { get; }

        /// <summary>
        /// Gets the instrument exchange.
        /// </summary>
        string Exchange { get; }

        /// <summary>
        /// Gets the instrument time zone.
        /// </summary>
        string TimeZone { get; }

        /// <summary>
        /// Gets the holidays.
        /// </summary>
        IHolidayCollection Holidays { get; }

        /// <summary>
        /// Gets the instrument notes.
        /// </summary>
        string Notes { get; }

        /// <summary>
        /// Gets a numerical Id representing a unit for futures contracts. 
        /// Any unit id = 0 is assumed to be unspecified.This is a proprietary mapping from an fcode and seq.
        /// </summary>
        int UnitId { get; }

        /// <summary>
        /// Gets the instrument's local language name.
        /// </summary>
        string LocalName { get; }

        /// <summary>
        /// Gets a collection of instrument's unit conversions.
        /// </summary>
        IUnitConversionCollection UnitConversions { get; }

        /// <summary>
        /// Gets the maturity date, should FCode.FinancialCommodity is 'F', otherwise returns DateTime.MinValue.
        /// </summary>
        DateTime MaturityDate { get; }

        /// <summary>
        /// Gets the expiry date, should FCode.FinancialCommodity is 'F', otherwise returns DateTime.MinValue.
        /// </summary>
        DateTime ExpiryDate { get; }

        /// <summary>
        /// Gets the instrument type.
        /// </summary>
        InstrumentType InstrumentType { get; }

        /// <summary>
        /// Gets the market sector.
        /// </summary>
        MarketSector MarketSector { get; }

        /// <summary>
        /// Gets the language identifier - ie. the local language of the instrument.
        /// </summary>
        int LocalLanguageId { get; }

        /// <summary>
        /// Gets any economic data associated with this instrument.
        /// </summary>
        IEconomicData EconomicData { get; }

        /// <summary>
        /// Gets the trade session segments.
        /// </summary>
        ITradeSessionSegmentCollection TradeSessionSegments { get; }

        /// <summary>
        /// A collection of views, where a view is a collection of data
        /// that has been aggregated chronologically.
        /// </summary>
        IViewCollection Views { get; }
    }
}
