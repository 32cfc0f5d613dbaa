using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using ZenraNix.DataAPI.COM;

namespace ZenraNix.DataAPI
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.ChainDataLoadEventArgs")]
	[Guid("8413B401-2F23-45E7-8566-3141F8B0771F")]
	[DataContract]
	[KnownType(typeof(ChainItem))]
	public class ChainDataLoadEventArgs : IChainDataLoadEventArgs
	{
		internal ChainDataLoadEventArgs(IChainItem chainItem, ChainUpdateType updateType)
		{
			Data = chainItem;
			UpdateType = updateType;
		}

		[DataMember]
		public IChainItem Data { get; private set; }

		[DataMember]
		public ChainUpdateType UpdateType { get; private set; }
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.ChainItem")]
	[Guid("837C1189-1CE1-4572-A695-BE8439B72EA4")]
	[DataContract]
	public class ChainItem : IChainItem
	{
		internal ChainItem(string symbol, int index)
		{
			Symbol = symbol;
			Index = index;
		}

		[DataMember]
		public string Symbol { get; private set; }

		[DataMember]
		public int Index { get; private set; }
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.ChainItemCollection")]
	[Guid("E46D47CA-967C-44C4-96B8-989C21810FC2")]
	public class ChainItemCollection : ReadOnlyCollection<IChainItem>, IChainItemCollection
	{
		internal ChainItemCollection(IChainItem[] items) : base(items) { }
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.ChainRequest")]
	[Guid("E6AE24F5-3356-4930-BBFD-FC89AB123363")]
	[DataContract]
	public class ChainRequest : ObjectSafety, IChainRequest
	{
		[DataMember]
		public string Symbol { get; set; }
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.DataManagerNetworkStateChangedArgs")]
	[Guid("6128DB54-80A9-4C58-A66D-1543B54C5C1C")]
	public class DataManagerNetworkStateChangedArgs : IDataManagerNetworkStateChangedArgs
	{
		internal DataManagerNetworkStateChangedArgs(DataManagerNetworkState state)
		{
			NetworkState = state;
		}

		public DataManagerNetworkState NetworkState { get; private set; }
	}

	[DataContract]
	[KnownType(typeof(OptionExpiryDateCollection))]
	class OptionExpiryDateDataLoadEventArgs : IOptionExpiryDateDataLoadEventArgs
	{
		internal OptionExpiryDateDataLoadEventArgs(IOptionExpiryDateCollection optionExpiryDates)
		{
			Data = optionExpiryDates;
		}

		[DataMember]
		public IOptionExpiryDateCollection Data { get; private set; }
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionExpiryDateItem")]
	[Guid("9D03266C-6659-476E-BDE6-45FB7C0F7F77")]
	[DataContract]
	public class OptionExpiryDateItem : IOptionExpiryDateItem
	{
		public OptionExpiryDateItem(DateTime expiryDate, int count)
		{
			ExpiryDate = expiryDate;
			Count = count;
		}
		[DataMember]
		public DateTime ExpiryDate { get; private set; }

		[DataMember]
		public int Count { get; private set; }
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionExpiryDateCollection")]
	[Guid("E8A4AD11-B040-4848-B1C6-A3CB4C3083BD")]
	[DataContract]
	[KnownType(typeof(OptionExpiryDateItem))]
	public class OptionExpiryDateCollection : ReadOnlyCollection<IOptionExpiryDateItem>, IOptionExpiryDateCollection
	{
		public OptionExpiryDateCollection(IOptionExpiryDateItem[] items) : base(items) { }
	}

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

	[DataContract]
	[KnownType(typeof(OptionListResponse))]
	class OptionListDataLoadEventArgs : IOptionListDataLoadEventArgs
	{
		internal OptionListDataLoadEventArgs(IOptionListResponse optionListResponse)
		{
			Data = optionListResponse;
		}

		[DataMember]
		public IOptionListResponse Data { get; private set; }
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionItem")]
	[Guid("1E9B9CCE-D3E8-44B4-A8EF-1A2E535D7E48")]
	[DataContract]
	public class OptionItem : IOptionItem
	{
		internal OptionItem(string symbol, string title, DateTime expirationDate, double strikePrice, OptionType optionType, OptionPeriodicity periodicity)
		{
			Symbol = symbol;
			Title = title;
			ExpirationDate = expirationDate;
			StrikePrice = strikePrice;
			OptionType = optionType;
			Periodicity = periodicity;
		}

		[DataMember]
		public string Symbol { get; private set; }

		[DataMember]
		public string Title { get; private set; }

		[DataMember]
		public DateTime ExpirationDate { get; private set; }

		[DataMember]
		public double StrikePrice { get; private set; }

		[DataMember]
		public OptionType OptionType { get; private set; }

		[DataMember]
		public OptionPeriodicity Periodicity { get; private set; }
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionItemCollection")]
	[Guid("DD7DA59B-6B61-46AE-AF6E-5B9D1A941667")]
	[DataContract]
	[KnownType(typeof(OptionItem))]
	public class OptionItemCollection : ReadOnlyCollection<IOptionItem>, IOptionItemCollection
	{
		internal OptionItemCollection(IOptionItem[] items) : base(items) { }
	}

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

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionListRequestContext")]
	[Serializable]
	[Guid("46B8751E-AFA4-46E0-A6CF-ED4727099F13")]
	[DataContract]
	public class OptionListRequestContext : IOptionListRequestContext
	{
		[NonSerialized]
		object _context;
		internal object Context
		{
			get
			{
				return _context;
			}
			set
			{
				_context = value;
			}
		}
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.OptionListResponse")]
	[Guid("ABDAC9F9-6B7D-470A-A57A-935CCF5225BE")]
	[DataContract]
	[KnownType(typeof(OptionItemCollection))]
	public class OptionListResponse : IOptionListResponse
	{
		internal OptionListResponse(IOptionItemCollection optionList, int totalRecords)
		{
			OptionList = optionList;
			TotalRecords = totalRecords;
		}

		[DataMember]
		public IOptionItemCollection OptionList { get; private set; }

		[DataMember]
		public int TotalRecords { get; private set; }
	}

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

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.QoSRequest")]
	[Guid("18E076BB-05C6-425D-A3B5-00A3C1C87B14")]
	[DataContract]
	public class QoSRequest : COM.ObjectSafety, IQoSRequest
	{
		[DataMember]
		public string Symbol { get; set; }
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("ZenraNixDataAPI.QoSResponse")]
	[Guid("0747E111-AA43-495F-A7F8-47E10254D0D9")]
	[DataContract]
	public class QoSResponse : IQoSResponse
	{
		public QoSResponse(bool isDelayed)
		{
			IsDelayed = isDelayed;
		}

		[DataMember]
		public bool IsDelayed { get; private set; }
	}
}
