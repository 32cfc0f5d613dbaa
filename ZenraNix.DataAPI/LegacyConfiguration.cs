using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	/// <summary>
	/// Connection settings of the server-based API, checked when the Data API connects.
	/// Either <see cref="ServiceUrl"/> or the host settings are given.
	/// </summary>
	[Guid("B4E1C2D3-7A8F-4E6B-9C0D-5F2A3B4C6D71"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("ZenraNixDataAPI.LegacyConfiguration"), ComVisible(true)]
	public class LegacyConfiguration
	{
		public string Host
		{
			get;
			set;
		}

		public string Tcp
		{
			get;
			set;
		}

		public int? Port
		{
			get;
			set;
		}

		public string PrivateKey
		{
			get;
			set;
		}

		public string Version
		{
			get;
			set;
		}

		public Uri ServiceUrl
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the time-out in milliseconds.
		/// </summary>
		public int TimeOut
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the network connectivity check interval in milliseconds.
		/// </summary>
		public int NetworkConnectivityCheckInterval
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the session keep-alive interval in milliseconds.
		/// </summary>
		public int SessionKeepAliveInterval
		{
			get;
			set;
		}
	}
}
