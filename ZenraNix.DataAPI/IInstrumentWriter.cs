/*
 * Declares the internal write side of an instrument. Its setters match the read-only IInstrument
 * properties one for one, so code that builds an instrument can fill it in while API callers see
 * only getters.
 */
using System;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface representing an instrument writer.
    /// </summary>
    internal interface IInstrumentWriter
    {
        void SetName(string name);
        void SetCurrency(string currency);
        void SetExchange(string exchange);
        void SetTimeZone(string timeZone);
        void SetHolidays(IHolidayCollection holidays);
        void SetNotes(string notes);
        /// <summary>
        /// Sets the value that the UnitId getter returns.
        /// </summary>
        void SetUnit(int unit);
        void SetLocalName(string localName);
        /// <summary>
        /// Takes the concrete UnitConversionCollection type, while the other collection setters
        /// take interfaces.
        /// </summary>
        void SetUnitConversions(UnitConversionCollection unitConversionCollection);
        void SetMaturityDate(DateTime dateTime);
        void SetExpiryDate(DateTime dateTime);
        void SetInstrumentType(InstrumentType instrumentType);
        void SetMarketSector(MarketSector marketSector);
        void SetLocalLanguageId(int languageId);
        void SetEconomicData(IEconomicData economicData);
        void SetTradeSessionSegments(ITradeSessionSegmentCollection tradeSessionSegmentCollection);
        void SetViews(IViewCollection views);
    }
}
