using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.QoSResponse")]
	[Guid("0747E111-AA43-495F-A7F8-47E10254D0D9")]
	[DataContract]
	public class QoSResponse : IQoSResponse
	{
		public QoSResponse(bool isDelayed)
		{
			IsDelayed = isDelayed;
		}

		[DataMember]
		public bool IsDelayed { get; private set; }
	}
}
