/*
 * Event payload that carries a loaded feed collection to handlers; assembly code sets it once, and
 * FeedCollection is registered as a known type so the interface-typed member can be serialized.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("CBBDD92E-1D12-476F-B5E1-B5367DD50042"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.FeedDataLoadEventArgs"), ComVisible(true)]
	[DataContract, KnownType(typeof(FeedCollection))]
	public class FeedDataLoadEventArgs : IFeedDataLoadEventArgs
	{
		[DataMember]
		public IFeedCollection Data
		{
			get;
			private set;
		}

		internal FeedDataLoadEventArgs(IFeedCollection feedCollection)
		{
			this.Data = feedCollection;
		}
	}
}
