using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionListRequest")]
	[Serializable]
	[Guid("C2271E1C-9749-448D-BB25-D705037BD1D1")]
	[DataContract]
	public class OptionListRequest : COM.ObjectSafety, IOptionListRequest, ICloneable
	{
		[DataMember]
		public string Symbol { get; set; }

		[DataMember]
		public DateTime ExpiryStart { get; set; }

		[DataMember]
		public DateTime ExpiryEnd { get; set; }

		[DataMember]
		public int Top { get; set; }

		public int MAX_TOP_VALUE
		{
			get
			{
				return MAX_RECORDS;
			}
		}

		/// <summary>
		/// Number of records to Skip from starting
		/// </summary>
		[DataMember]
		public int Skip { get; set; }

		public IOptionListRequest Clone()
		{
			IOptionListRequest optionRequest = new OptionListRequest();

			optionRequest.Symbol = Symbol;
			optionRequest.ExpiryStart = ExpiryStart;
			optionRequest.ExpiryEnd = ExpiryEnd;
			optionRequest.Top = Top;
			optionRequest.Skip = Skip;
			optionRequest.RequestContext = RequestContext;

			return optionRequest;
		}
		object ICloneable.Clone()
		{
			return Clone();
		}

		public int MAX_RECORDS
		{
			get
			{
				return Int32.MaxValue;
			}
		}

		[NonSerialized]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		IOptionListRequestContext _requestContext;
		public IOptionListRequestContext RequestContext
		{
			get
			{
				return _requestContext;
			}
			set
			{
				_requestContext = value;
			}
		}
	}
}
