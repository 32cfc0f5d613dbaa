namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	using System;

	/// <summary>
	/// State of a service of a session.
	/// </summary>
	public class ServiceInfoEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the name of the service.
		/// </summary>
		public string ServiceName { get; private set; }

		/// <summary>
		/// Gets the state of the service.
		/// </summary>
		public ServiceState Info { get; private set; }

		public ServiceInfoEventArgs(string serviceName, ServiceState info)
		{
			ServiceName = serviceName;
			Info = info;
		}
	}
}
