using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	/// <summary>
	/// The context a search provider keeps between the pages of an option list.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("3B9E1C47-5D2A-4A6F-B8C3-7E0D4F6A2C19")]
	public interface IOptionListRequestContext
	{
	}
}
