using System;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[DataContract]
	[KnownType(typeof(OptionExpiryDateCollection))]
	class OptionExpiryDateDataLoadEventArgs : IOptionExpiryDateDataLoadEventArgs
	{
		internal OptionExpiryDateDataLoadEventArgs(IOptionExpiryDateCollection optionExpiryDates)
		{
			Data = optionExpiryDates;
		}

		[DataMember]
		public IOptionExpiryDateCollection Data { get; private set; }
	}
}
