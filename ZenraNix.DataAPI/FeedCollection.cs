/*
 * Read-only COM wrapper over an array of feeds, with count, index access and enumeration all
 * passing straight to that array.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("81AF5259-0A86-4C0F-BA6B-292D860E6AB1"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.FeedCollection"), ComVisible(true)]
	[DataContract, KnownType(typeof(Feed))]
	public class FeedCollection : IFeedCollection, IEnumerable
	{
		/// <summary>
		/// Private, yet marked for serialization so the array survives a data-contract round trip;
		/// KnownType lets Feed entries behind the interface type be read back.
		/// </summary>
		[DataMember]
		private IFeed[] Feeds
		{
			get;
			set;
		}

		internal FeedCollection(IFeed[] feeds)
		{
			this.Feeds = feeds;
		}

		public IEnumerator GetEnumerator()
		{
			return this.Feeds.GetEnumerator();
		}

		public int Count
		{
			get
			{
				return this.Feeds.Length;
			}
		}

		/// <summary>
		/// Out-of-range indexes throw the array's IndexOutOfRangeException.
		/// </summary>
		public IFeed this[int index]
		{
			get
			{
				return this.Feeds[index];
			}
		}
	}
}
