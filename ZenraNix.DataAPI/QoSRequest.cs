using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.QoSRequest")]
	[Guid("18E076BB-05C6-425D-A3B5-00A3C1C87B14")]
	[DataContract]
	public class QoSRequest : COM.ObjectSafety, IQoSRequest
	{
		[DataMember]
		public string Symbol { get; set; }
	}
}
