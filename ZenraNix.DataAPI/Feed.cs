/*
 * Immutable record of a feed's name and availability, exposed to COM callers and serializable by
 * data contract.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("F64DD444-2E0A-4C4A-A572-AB6BC41E3AE8"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.Feed"), ComVisible(true)]
	[DataContract]
	public class Feed : IFeed
	{
		[DataMember]
		public string Name
		{
			get;
			private set;
		}

		[DataMember]
		public bool IsAvailable
		{
			get;
			private set;
		}

		/// <summary>
		/// Only assembly code creates feeds; the private setters still let the serializer restore
		/// both members.
		/// </summary>
		internal Feed(string name, bool isAvailable)
		{
			this.Name = name;
			this.IsAvailable = isAvailable;
		}
	}
}
