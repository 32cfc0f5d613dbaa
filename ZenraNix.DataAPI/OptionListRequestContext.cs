using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionListRequestContext")]
	[Serializable]
	[Guid("46B8751E-AFA4-46E0-A6CF-ED4727099F13")]
	[DataContract]
	public class OptionListRequestContext : IOptionListRequestContext
	{
		[NonSerialized]
		object _context;
		internal object Context
		{
			get
			{
				return _context;
			}
			set
			{
				_context = value;
			}
		}
	}
}
