using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionItem")]
	[Guid("1E9B9CCE-D3E8-44B4-A8EF-1A2E535D7E48")]
	[DataContract]
	public class OptionItem : IOptionItem
	{
		internal OptionItem(string symbol, string title, DateTime expirationDate, double strikePrice, OptionType optionType, OptionPeriodicity periodicity)
		{
			Symbol = symbol;
			Title = title;
			ExpirationDate = expirationDate;
			StrikePrice = strikePrice;
			OptionType = optionType;
			Periodicity = periodicity;
		}

		[DataMember]
		public string Symbol { get; private set; }

		[DataMember]
		public string Title { get; private set; }

		[DataMember]
		public DateTime ExpirationDate { get; private set; }

		[DataMember]
		public double StrikePrice { get; private set; }

		[DataMember]
		public OptionType OptionType { get; private set; }

		[DataMember]
		public OptionPeriodicity Periodicity { get; private set; }
	}
}
