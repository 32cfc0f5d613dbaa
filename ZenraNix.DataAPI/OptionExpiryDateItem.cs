using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionExpiryDateItem")]
	[Guid("9D03266C-6659-476E-BDE6-45FB7C0F7F77")]
	[DataContract]
	public class OptionExpiryDateItem : IOptionExpiryDateItem
	{
		public OptionExpiryDateItem(DateTime expiryDate, int count)
		{
			ExpiryDate = expiryDate;
			Count = count;
		}
		[DataMember]
		public DateTime ExpiryDate { get; private set; }

		[DataMember]
		public int Count { get; private set; }
	}
}
