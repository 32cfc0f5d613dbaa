using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("8AB7B50D-A45F-416A-856B-E5C240F9923D"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.QuoteDataLoadEventArgs"), ComVisible(true)]
	[DataContract, KnownType(typeof(QuoteResponse))]
	public class QuoteDataLoadEventArgs : IQuoteDataLoadEventArgs
	{
		[DataMember]
		public IQuoteResponse Data
		{
			get;
			private set;
		}

		internal QuoteDataLoadEventArgs(IQuoteResponse data)
		{
			this.Data = data;
		}
	}
}
