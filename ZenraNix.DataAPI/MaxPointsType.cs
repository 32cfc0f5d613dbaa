using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	/// <summary>
	/// Specifies the maximum points settings for a Time Series.
	/// 0=[Default]; 1=[Maximum]; 2=[User]
	/// </summary>
	[ComVisible(true)]
	[Guid("FD69CECE-B5FD-4B7E-8DD6-08A5D8E418A9")]
	[DataContract]
	public enum MaxPointsType
	{
		/// <summary>
		/// Specifies the default maximum points setting for a Time Series.
		/// </summary>
		[EnumMember]
		Default = 0,

		/// <summary>
		/// Specifies the maximum possible maximum points setting for a Time Series.
		/// </summary>
		[EnumMember]
		Maximum = 1,

		/// <summary>
		/// Specifies a user-defined maxiumum points setting for a Time Series.
		/// </summary>
		[EnumMember]
		User = 2
	};
}
