using System;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[DataContract]
	[KnownType(typeof(QoSResponse))]
	class QoSDataLoadEventArgs : IQoSDataLoadEventArgs
	{
		public QoSDataLoadEventArgs(IQoSResponse data)
		{
			Data = data;
		}

		[DataMember]
		public IQoSResponse Data { get; private set; }

		public DataStatus Status { get; set; }
	}
}
