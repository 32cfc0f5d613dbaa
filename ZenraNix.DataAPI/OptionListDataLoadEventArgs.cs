using System;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[DataContract]
	[KnownType(typeof(OptionListResponse))]
	class OptionListDataLoadEventArgs : IOptionListDataLoadEventArgs
	{
		internal OptionListDataLoadEventArgs(IOptionListResponse optionListResponse)
		{
			Data = optionListResponse;
		}

		[DataMember]
		public IOptionListResponse Data { get; private set; }
	}
}
