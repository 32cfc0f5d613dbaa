namespace ZenraNix.DataAPI.XenithServices.Authorization.EikonBus
{
	using System;
	using System.Text;

	using CyvaVio.EikonBus.Client;
	using CyvaVio.EikonBus.Messages;

	/// <summary>
	/// Carries text messages to the desktop over the EikonBus: requests on one channel, notifications on another.
	/// </summary>
	internal class EikonBusWrapper : IEikonBusWrapper
	{
		/// <summary>
		/// The desktop's bus server.
		/// </summary>
		public const string ServerName = "EikonBus";

		/// <summary>
		/// The channel the desktop answers requests on.
		/// </summary>
		public const string RequestChannelName = "ZenraNix.Desktop.Requests";

		/// <summary>
		/// The channel the desktop posts notifications on.
		/// </summary>
		public const string NotificationChannelName = "ZenraNix.Desktop.Notifications";

		private const int ConnectTimeoutMs = 2000;
		private const int SendTimeoutMs = 5000;

		private readonly LocalGateway _gateway = new LocalGateway();
		private Channel _requestChannel;
		private Channel _notificationChannel;

		public bool AreChannelsOpen
		{
			get { return _requestChannel != null && _gateway.IsConnectedToServer(_requestChannel.ServerName); }
		}

		public bool OpenAndSubscribeToChannels(string serverID, EventHandler<AsyncMessageEventArgs> asyncCallback = null)
		{
			_requestChannel = new Channel(serverID, RequestChannelName);
			_notificationChannel = new Channel(serverID, NotificationChannelName);
			_notificationChannel.AsyncMessageReceived += asyncCallback;

			if (!_gateway.Connect(_requestChannel, ConnectTimeoutMs) || !_gateway.Connect(_notificationChannel, ConnectTimeoutMs))
			{
				Unsubscribe();
				return false;
			}

			_gateway.Subscribe(_notificationChannel);
			return true;
		}

		public bool Unsubscribe()
		{
			if (_requestChannel == null)
			{
				return false;
			}

			_gateway.Unsubscribe(_notificationChannel);
			_gateway.Disconnect(_notificationChannel);
			_gateway.Disconnect(_requestChannel);
			_requestChannel = null;
			_notificationChannel = null;
			return true;
		}

		public bool PostMessage(string message)
		{
			if (!AreChannelsOpen)
			{
				return false;
			}

			_gateway.PostDataMessage(_requestChannel, new DataMessage { Data = Encoding.UTF8.GetBytes(message) });
			return true;
		}

		public bool SendMessage(string message, out string reponse)
		{
			reponse = null;
			byte[] data;
			if (!AreChannelsOpen || !_gateway.SendDataMessage(_requestChannel, new DataMessage { Data = Encoding.UTF8.GetBytes(message) }, out data, SendTimeoutMs))
			{
				return false;
			}

			reponse = Encoding.UTF8.GetString(data);
			return true;
		}

		public void Dispose()
		{
			Unsubscribe();
			_gateway.Dispose();
		}
	}
}
