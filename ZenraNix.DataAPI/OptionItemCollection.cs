using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionItemCollection")]
	[Guid("DD7DA59B-6B61-46AE-AF6E-5B9D1A941667")]
	[DataContract]
	[KnownType(typeof(OptionItem))]
	public class OptionItemCollection : ReadOnlyCollection<IOptionItem>, IOptionItemCollection
	{
		internal OptionItemCollection(IOptionItem[] items) : base(items) { }
	}
}
