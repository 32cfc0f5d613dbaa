using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionExpiryDateRequest")]
	[Serializable]
	[Guid("BAC47931-71C2-488D-A7E7-C14303B473AE")]
	[DataContract]
	public class OptionExpiryDateRequest : COM.ObjectSafety, IOptionExpiryDateRequest, ICloneable
	{
		[DataMember]
		public string Symbol { get; set; }
		object ICloneable.Clone()
		{
			return Clone();
		} 
		public IOptionExpiryDateRequest Clone()
		{
			IOptionExpiryDateRequest optionExpiryRequest = new OptionExpiryDateRequest();
			optionExpiryRequest.Symbol = Symbol;
			optionExpiryRequest.RequestContext = RequestContext;
			return optionExpiryRequest;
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
