using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI.COM;

namespace ZenraNix.DataAPI
{
	#region InstrumentRequest

	/// <summary>
	///   Provides specific details for an <see cref="IInstrumentReader" />
	///   block request.
	/// </summary>
	/// <overloads>
	///   Provides two overloads which allow you to specify the
	///   instrument symbol.
	/// </overloads>
	[Guid("FA7843AD-24AB-496B-9E5E-710DBA686F01")]
	[ProgId("ZenraNixDataAPI.InstrumentRequest")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[DataContract]
	public class InstrumentRequest : ObjectSafety, IInstrumentRequest
	{
		/// <overloads>
		///   Initializes a new instance of the
		///   <see cref="InstrumentRequest" /> class.
		/// </overloads>
		public InstrumentRequest()
		{
		}

		/// <summary>
		///   Initializes a new instance of the
		///   <see cref="InstrumentRequest" /> class.
		/// </summary>
		/// <param name="symbol">
		///   The symbol for the instrument to be requested.
		/// </param>
		public InstrumentRequest(string symbol)
		{
			Symbol = symbol;
			// Only this constructor sets Feed. The parameterless one leaves both Symbol and Feed
			// null, and data contract deserialization skips constructors, so a deserialized
			// request holds whatever Feed the payload carried.
			Feed = string.Empty;
		}

		/// <inheritdoc cref="IInstrumentRequest.Symbol" />
		[DataMember]
		public string Symbol { get; set; }

		/// <inheritdoc cref="IInstrumentRequest.Feed" />
		[DataMember]
		public string Feed { get; set; }
	}

	#endregion
}
