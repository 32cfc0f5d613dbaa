using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionExpiryDateCollection")]
	[Guid("E8A4AD11-B040-4848-B1C6-A3CB4C3083BD")]
	[DataContract]
	[KnownType(typeof(OptionExpiryDateItem))]
	public class OptionExpiryDateCollection : ReadOnlyCollection<IOptionExpiryDateItem>, IOptionExpiryDateCollection
	{
		public OptionExpiryDateCollection(IOptionExpiryDateItem[] items) : base(items) { }
	}
}
