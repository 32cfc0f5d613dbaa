using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("6AAE9F33-1865-49F7-8FCD-56CB2EC06B11"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.Currency"), ComVisible(true)]
	[DataContract]
	public class Currency : ICurrency
	{
		[DataMember]
		public string ShortName
		{
			get;
			private set;
		}

		[DataMember]
		public string Symbol
		{
			get;
			private set;
		}

		[DataMember]
		public string LongName
		{
			get;
			private set;
		}

		[DataMember]
		public bool IsPrimary
		{
			get;
			private set;
		}

		[DataMember]
		public bool IsQuotedAgainstBase
		{
			get;
			private set;
		}

		[DataMember]
		public string BaseCurrency
		{
			get;
			private set;
		}

		[DataMember]
		public CurrencyBaseRelationship BaseRelationship
		{
			get;
			private set;
		}

		[DataMember]
		public int BaseFactor
		{
			get;
			private set;
		}

		internal Currency(string shortName, string symbol, string longName, bool isPrimary, bool isQuotedAgainstBase, string baseCurrency, CurrencyBaseRelationship baseRelationship, int baseFactor)
		{
			this.ShortName = shortName;
			this.Symbol = symbol;
			this.LongName = longName;
			this.IsPrimary = isPrimary;
			this.IsQuotedAgainstBase = isQuotedAgainstBase;
			this.BaseCurrency = baseCurrency;
			this.BaseRelationship = baseRelationship;
			this.BaseFactor = baseFactor;
		}
	}
}
