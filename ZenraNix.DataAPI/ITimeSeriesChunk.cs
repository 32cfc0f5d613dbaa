using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI {
	/// <summary>
	/// ITimeSeriesChunk interface that implements expected time series chunk behavior
	/// </summary>
	[Guid("46A40ACB-9539-4ECF-8C7F-9318B8AB7BC8")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITimeSeriesChunk {

		/// <summary>
		/// Capacity of this chunk.
		/// </summary>
		int Capacity { get; }

		/// <summary>
		/// Number of time series points contained in this chunk.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Chunk property
		/// </summary>
		TimeSeriesFact Facts { get; }

		/// <summary>
		/// Date
		/// </summary>
		DateTime[] Date { get; }

		/// <summary>
		/// Open
		/// </summary>
		double[] Open { get; }

		/// <summary>
		/// High
		/// </summary>
		double[] High { get; }

		/// <summary>
		/// Low
		/// </summary>
		double[] Low { get; }

		/// <summary>
		/// Last
		/// </summary>
		double[] Last { get; }

		/// <summary>
		/// Volume
		/// </summary>
		double[] Volume { get; }

		/// <summary>
		/// Date in Variant array form all members returned as VT_VARIANT|VT_DATE
		/// </summary>
		/// <returns></returns>
		[return:MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]
		object[] GetDateVariant();

		/// <summary>
		/// Open in Variant array form all members returned as VT_VARIANT|VT_R8
		/// </summary>
		/// <returns></returns>
		[return:MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]
		object[] GetOpenVariant();

		/// <summary>
		/// High in Variant array form all members returned as VT_VARIANT|VT_R8
		/// </summary>
		/// <returns></returns>
		[return:MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]
		object[] GetHighVariant();

		/// <summary>
		/// Low in Variant array form all members returned as VT_VARIANT|VT_R8
		/// </summary>
		/// <returns></returns>
		[return:MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]
		object[] GetLowVariant();

		/// <summary>
		/// Last in Variant array form all members returned as VT_VARIANT|VT_R8
		/// </summary>
		/// <returns></returns>
		[return:MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]
		object[] GetLastVariant();

		/// <summary>
		/// Volume in Variant array form all members returned as VT_VARIANT|VT_R8
		/// </summary>
		/// <returns></returns>
		[return:MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]
		object[] GetVolumeVariant();

		/// <summary>
		/// Apply a time series update to this chunk, allocating and returning the new chunk if neccessary.
		/// </summary>
		/// <param name="update">The target time series update</param>
		/// <param name="next">The target chunk if a new chunk was created</param>
		/// <returns>True if the update was applied, False if a new chunk was created.</returns>
		bool ApplyUpdate(ITimeSeriesUpdate update, out ITimeSeriesChunk next);

		/// <summary>
		/// Gets the point at the index.
		/// </summary>
		[ComVisible(false)]
		TimeSeriesRecord GetRecord(int index);
	}
}
