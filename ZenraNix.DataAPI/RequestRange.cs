using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI.COM;
using ZenraNix.Diagnostics;

namespace ZenraNix.DataAPI
{
	#region RequestRange

	/// <summary>
	///   Encapsulates the time boundary and/or maximum number of points the
	///   time series should contain.
	/// </summary>
	/// <remarks>
	///   <para>
	///     <see cref="RequestRange" /> provides two mutually exclusive schemes
	///     for defining the boundaries of a time series.
	///   </para>
	/// </remarks>
	[Guid("028C574A-306C-4765-8CA9-CEE633D96E06")]
	[ProgId("ZenraNixDataAPI.RequestRange")]
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[DataContract]
	[KnownType(typeof (RequestTime))]
	public class RequestRange : IRequestRange, ICloneable
	{
		private MaxPointsType _maxPointsMode;
		private IRequestDateTime _startRequestDateTime;
		private IRequestDateTime _endRequestDateTime;
		[DataMember(Name = "MaxPoints")]
		private int _maxPoints;

		public RequestRange()
		{
			MaxPointsMode = MaxPointsType.Default;
		}

		#region Members

		/// <inheritdoc cref="IRequestRange.MaxPointsMode" />
		[DataMember]
		public MaxPointsType MaxPointsMode
		{
			get { return _maxPointsMode; }
			set
			{
				Checking.NotInvalid("value", value);

				_maxPointsMode = value;
			}
		}

		/// <inheritdoc cref="IRequestRange.StartTime" />
		[DataMember]
		public IRequestDateTime StartTime
		{
			get { return _startRequestDateTime; }
			set { _startRequestDateTime = value; }
		}

		/// <inheritdoc cref="IRequestRange.EndTime" />
		[DataMember]
		public IRequestDateTime EndTime
		{
			get { return _endRequestDateTime; }
			set { _endRequestDateTime = value; }
		}

		/// <inheritdoc cref="IRequestRange.MaxPoints" />
		public int MaxPoints
		{
			get { return _maxPoints; }
			set
			{
				Checking.PositiveNotZero("value", value);

				_maxPoints = value;
			}
		}

		public IRequestRange Clone()
		{
			var clone = new RequestRange
			            {
			            	MaxPointsMode = MaxPointsMode,
			            	StartTime = StartTime,
			            	EndTime = EndTime,
			            	_maxPoints = _maxPoints
			            };
			return clone;
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		#endregion
	}

	#endregion
}
