/*
 * Holds the descriptive record of one instrument, such as its name, currency, exchange, dates,
 * classification and related collections, in a form that is data-contract serializable and exposed
 * to COM. Outside code reads the values through public getters, while the assembly fills them
 * through the explicit IInstrumentWriter methods, each of which assigns one property. The
 * constructor is internal, so instances come from within the assembly. Clone gives a second
 * instance with the same values and the same collection objects.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI.COM;

namespace ZenraNix.DataAPI
{
	#region Instrument

	/// <summary>
	///   Represents an <see cref="IInstrument" />.
	/// </summary>
	[Guid("ADAF27C4-9950-4E45-A2D4-9B178E46A011")]
	[ProgId("ZenraNixDataAPI.Instrument")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[DataContract]
	[KnownType(typeof (HolidayCollection))]
	[KnownType(typeof (UnitConversionCollection))]
	[KnownType(typeof (EconomicData))]
	[KnownType(typeof (TradeSessionSegmentCollection))]
	[KnownType(typeof (ViewCollection))]
	public class Instrument : IInstrument, IInstrumentWriter
	{
		/// <summary>
		/// Every property stays at its default (null references, zero numbers, DateTime.MinValue,
		/// the zero enum value) until a writer method or deserialization assigns it.
		/// </summary>
		internal Instrument()
		{
		}

		#region Data Members

		[DataMember]
		public string Name { get; private set; }

		[DataMember]
		public string Currency { get; private set; }

		[DataMember]
		public string Exchange { get; private set; }

		[DataMember]
		public string TimeZone { get; private set; }

		/// <summary>
		/// The collection properties are typed as interfaces, so the KnownType attributes on the
		/// class list the concrete types the serializer must accept for them.
		/// </summary>
		[DataMember]
		public IHolidayCollection Holidays { get; private set; }

		[DataMember]
		public string Notes { get; private set; }

		[DataMember]
		public int UnitId { get; private set; }

		[DataMember]
		public string LocalName { get; private set; }

		[DataMember]
		public IUnitConversionCollection UnitConversions { get; private set; }

		[DataMember]
		public DateTime MaturityDate { get; private set; }

		[DataMember]
		public DateTime ExpiryDate { get; private set; }

		[DataMember]
		public InstrumentType InstrumentType { get; private set; }

		[DataMember]
		public MarketSector MarketSector { get; private set; }

		[DataMember]
		public int LocalLanguageId { get; private set; }

		[DataMember]
		public IEconomicData EconomicData { get; private set; }

		[DataMember]
		public ITradeSessionSegmentCollection TradeSessionSegments { get; private set; }

		[DataMember]
		public IViewCollection Views { get; private set; }

		#endregion

		#region Members

		/// <summary>
		/// Makes a shallow copy. Strings, numbers, dates and enums are copied as values, but
		/// Holidays, UnitConversions, EconomicData, TradeSessionSegments and Views are the same
		/// objects in both instances, so changing one of those collections through either instance
		/// affects both.
		/// </summary>
		internal Instrument Clone()
		{
			return new Instrument
			       	{
			       		Name = Name,
			       		Currency = Currency,
			       		Exchange = Exchange,
			       		TimeZone = TimeZone,
			       		Holidays = Holidays,
			       		Notes = Notes,
			       		UnitId = UnitId,
			       		LocalName = LocalName,
			       		UnitConversions = UnitConversions,
			       		MaturityDate = MaturityDate,
			       		ExpiryDate = ExpiryDate,
			       		InstrumentType = InstrumentType,
			       		MarketSector = MarketSector,
			       		LocalLanguageId = LocalLanguageId,
			       		EconomicData = EconomicData,
			       		TradeSessionSegments = TradeSessionSegments,
			       		Views = Views
			       	};
		}

		#endregion

		#region IInstrumentWriter

		/// <summary>
		/// The writer methods are explicit interface implementations, so a caller must hold the
		/// instance as IInstrumentWriter to use them. They do no checking, and null or any other
		/// value is stored as given.
		/// </summary>
		void IInstrumentWriter.SetName(string name)
		{
			Name = name;
		}

		void IInstrumentWriter.SetCurrency(string currency)
		{
			Currency = currency;
		}

		void IInstrumentWriter.SetExchange(string exchange)
		{
			Exchange = exchange;
		}

		void IInstrumentWriter.SetTimeZone(string timeZone)
		{
			TimeZone = timeZone;
		}

		void IInstrumentWriter.SetHolidays(IHolidayCollection holidays)
		{
			Holidays = holidays;
		}

		void IInstrumentWriter.SetNotes(string notes)
		{
			Notes = notes;
		}

		/// <summary>
		/// The argument goes into UnitId, which is the property the getter exposes.
		/// </summary>
		void IInstrumentWriter.SetUnit(int unit)
		{
			UnitId = unit;
		}

		void IInstrumentWriter.SetLocalName(string localName)
		{
			LocalName = localName;
		}

		/// <summary>
		/// Takes the concrete UnitConversionCollection, although the property it fills is typed as
		/// IUnitConversionCollection.
		/// </summary>
		void IInstrumentWriter.SetUnitConversions(UnitConversionCollection unitConversionCollection)
		{
			UnitConversions = unitConversionCollection;
		}

		void IInstrumentWriter.SetMaturityDate(DateTime dateTime)
		{
			MaturityDate = dateTime;
		}

		void IInstrumentWriter.SetExpiryDate(DateTime dateTime)
		{
			ExpiryDate = dateTime;
		}

		void IInstrumentWriter.SetInstrumentType(InstrumentType instrumentType)
		{
			InstrumentType = instrumentType;
		}

		void IInstrumentWriter.SetMarketSector(MarketSector marketSector)
		{
			MarketSector = marketSector;
		}

		void IInstrumentWriter.SetLocalLanguageId(int languageId)
		{
			LocalLanguageId = languageId;
		}

		void IInstrumentWriter.SetEconomicData(IEconomicData economicData)
		{
			EconomicData = economicData;
		}

		void IInstrumentWriter.SetTradeSessionSegments(ITradeSessionSegmentCollection tradeSessionSegments)
		{
			TradeSessionSegments = tradeSessionSegments;
		}

		void IInstrumentWriter.SetViews(IViewCollection views)
		{
			Views = views;
		}

		#endregion
	}

	#endregion
}
