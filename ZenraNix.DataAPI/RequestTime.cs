/*
 * Holds the date and time value for a request, together with its time zone and two flags marking
 * whether the date part and the time part should be used. Clone copies all four values into a new
 * instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI.COM;

namespace ZenraNix.DataAPI
{
	#region RequestTime

	/// <summary>
	///   Encapsulates the date and time which should be used by the request.
	/// </summary>
	[Guid("DA9011F4-D504-4D6A-87D1-9837F88F4E60")]
	[ProgId("ZenraNixDataAPI.RequestTime")]
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[DataContract]
	[KnownType(typeof (TimeZone))]
	public class RequestTime : IRequestDateTime, ICloneable
	{
		/// <summary>
		/// Both parts count as valid until a caller clears one of the flags.
		/// </summary>
		public RequestTime()
		{
			IsDateValid = true;
			IsTimeValid = true;
		}

		#region Members

		/// <inheritdoc cref="IRequestDateTime.Value" />
		[DataMember]
		public DateTime Value { get; set; }

		/// <inheritdoc cref="IRequestDateTime.TimeZone" />
		[DataMember]
		public ITimeZone TimeZone { get; set; }

		/// <inheritdoc cref="IRequestDateTime.IsDateValid" />
		[DataMember]
		public bool IsDateValid { get; set; }

		/// <inheritdoc cref="IRequestDateTime.IsTimeValid" />
		[DataMember]
		public bool IsTimeValid { get; set; }

		/// <summary>
		/// The copy shares the same TimeZone object, while Value and the flags are copied by value.
		/// </summary>
		public IRequestDateTime Clone()
		{
			return new RequestTime
			       	{
			       		Value = Value,
			       		TimeZone = TimeZone,
			       		IsDateValid = IsDateValid,
			       		IsTimeValid = IsTimeValid
			       	};
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		#endregion
	}

	#endregion
}
