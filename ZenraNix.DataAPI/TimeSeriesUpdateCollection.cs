using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("6C166EA1-6FB3-4241-A0A0-867C5550E145"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.TimeSeriesUpdateCollection"), ComVisible(true)]
	[DataContract, KnownType(typeof(TimeSeriesUpdate))]
	public class TimeSeriesUpdateCollection : ITimeSeriesUpdateCollection
	{
		[DataMember]
		private List<ITimeSeriesUpdate> Updates
		{
			get;
			set;
		}

		public int Count
		{
			get
			{
				return this.Updates.Count;
			}
		}

		public ITimeSeriesUpdate this[int index]
		{
			get
			{
				return this.Updates[index];
			}
		}

		public IEnumerator GetEnumerator()
		{
			return this.Updates.GetEnumerator();
		}

		IEnumerator<ITimeSeriesUpdate> IEnumerable<ITimeSeriesUpdate>.GetEnumerator()
		{
			return this.Updates.GetEnumerator();
		}

		internal TimeSeriesUpdateCollection(List<ITimeSeriesUpdate> updates)
		{
			this.Updates = updates;
		}
	}
}
