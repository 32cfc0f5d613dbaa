using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("90692AB1-AFE1-452F-BD08-1F9A2BAF4BB2"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.FactInfo"), ComVisible(true)]
	[DataContract, KnownType(typeof(DisplayUnit))]
	public class FactInfo : IFactInfo
	{
		[DataMember]
		public string Name
		{
			get;
			private set;
		}

		[DataMember]
		public string Description
		{
			get;
			private set;
		}

		[DataMember]
		public double ScalingFactor
		{
			get;
			private set;
		}

		[DataMember]
		public DateTime StartDate
		{
			get;
			private set;
		}

		[DataMember]
		public DateTime EndDate
		{
			get;
			private set;
		}

		[DataMember]
		public DataType DataType
		{
			get;
			private set;
		}

		[DataMember]
		public ValueType ValueType
		{
			get;
			private set;
		}

		[DataMember]
		public IDisplayUnit ScaledDisplayUnit
		{
			get;
			private set;
		}

		[DataMember]
		public IDisplayUnit UnscaledDisplayUnit
		{
			get;
			private set;
		}

		internal FactInfo(string name, string description, double scalingFactor, DateTime startDate, DateTime endDate, DataType dataType, ValueType valueType, IDisplayUnit scaledDisplayUnit, IDisplayUnit unscaledDisplayUnit)
		{
			this.Name = name;
			this.Description = description;
			this.ScalingFactor = scalingFactor;
			this.StartDate = startDate;
			this.EndDate = endDate;
			this.DataType = dataType;
			this.ValueType = valueType;
			this.ScaledDisplayUnit = scaledDisplayUnit;
			this.UnscaledDisplayUnit = unscaledDisplayUnit;
		}
	}
}
