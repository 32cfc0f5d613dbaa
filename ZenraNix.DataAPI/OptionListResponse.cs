using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionListResponse")]
	[Guid("ABDAC9F9-6B7D-470A-A57A-935CCF5225BE")]
	[DataContract]
	[KnownType(typeof(OptionItemCollection))]
	public class OptionListResponse : IOptionListResponse
	{
		internal OptionListResponse(IOptionItemCollection optionList, int totalRecords)
		{
			OptionList = optionList;
			TotalRecords = totalRecords;
		}

		[DataMember]
		public IOptionItemCollection OptionList { get; private set; }

		[DataMember]
		public int TotalRecords { get; private set; }
	}
}
