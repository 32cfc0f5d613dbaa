namespace ZenraNix.DataAPI.XenithServices.Authorization
{
	using System;

	using ZenraNix.DataAPI.DataProvider;
	using ZenraNix.DataAPI.Logging;
	using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;

	/// <summary>
	/// Authorizes the Data API with the desktop over the EikonBus: the status of the desktop's sign-in (AAA) session,
	/// and the signed-in user's entitlement to the Data API.
	/// </summary>
	internal class AuthorizationProvider : IAuthorizationProvider, IAAASessionCallback, IDisposable
	{
		/// <summary>
		/// The desktop setting that holds the status of its AAA session (an <see cref="AAAStatus"/> name).
		/// </summary>
		public const string AAAStatusSettingName = "AAA.STATUS";

		/// <summary>
		/// The entitlement a user needs to use the Data API.
		/// </summary>
		public const string DataAPIEntitlementName = "ZENRANIX.DATAAPI";

		private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(AuthorizationProvider));

		private IEikonBusConsumer _eikonBusConsumer;
		private volatile AuthorizationStateChangedArgs _state = new AuthorizationStateChangedArgs(AuthorizationState.Initial);

		public AuthorizationProvider(IEikonBusConsumer eikonBusConsumer)
		{
			_eikonBusConsumer = eikonBusConsumer;
		}

		public event AuthorizationStateChangedEventHandler StateChanged;

		public event DataManagerNetworkStateChangedEventHandler NetworkStateChanged;

		public AuthorizationState State
		{
			get { return _state.State; }
		}

		public IDataAccessException Exception
		{
			get { return _state.Exception; }
		}

		/// <summary>
		/// Connects to the desktop, then takes the status of its AAA session.
		/// </summary>
		public void Connect()
		{
			bool isConnected = _eikonBusConsumer.Connect();
			OnNetworkStateChanged(isConnected ? DataManagerNetworkState.Available : DataManagerNetworkState.Unavailable);
			if (!isConnected)
			{
				SetState(new DataAccessException("The desktop cannot be reached.", DataAccessErrorType.ConnectFailed, EikonBusWrapper.ServerName));
				return;
			}

			AAAStatus status;
			string statusName = _eikonBusConsumer.GetSettingStringValue(AAAStatusSettingName, null);
			((IAAASessionCallback)this).StatusRefreshed(Enum.TryParse(statusName, out status) ? status : AAAStatus.Failed, statusName);
		}

		public void Close()
		{
			Dispose();
		}

		public void Dispose()
		{
			if (_eikonBusConsumer != null)
			{
				_eikonBusConsumer.Disconnect();
				_eikonBusConsumer = null;
			}
		}

		/// <summary>
		/// The desktop's AAA session has a new status: a refreshed session of an entitled user logs the Data API in.
		/// </summary>
		void IAAASessionCallback.StatusRefreshed(AAAStatus status, string message)
		{
			_logger.InfoFormat("AAA status {0}: {1}", status, message);
			switch (status)
			{
				case AAAStatus.Refreshed:
				case AAAStatus.Eso:
					if (_eikonBusConsumer.IsEntitlementEnabled(DataAPIEntitlementName))
					{
						SetState(new AuthorizationStateChangedArgs(AuthorizationState.LoggedIn));
					}
					else
					{
						SetState(new DataAccessException("The signed-in user is not entitled to the Data API.", DataAccessErrorType.AuthorizationFailed, DataAPIEntitlementName));
					}
					break;
				case AAAStatus.ForceSignOut:
				case AAAStatus.SessionCleared:
					SetState(new AuthorizationStateChangedArgs(AuthorizationState.LoggedOut));
					break;
				case AAAStatus.LoginNeeded:
					SetState(new DataAccessException("No user is signed in to the desktop.", DataAccessErrorType.AuthorizationFailed, message ?? string.Empty));
					break;
				default:
					SetState(new DataAccessException("The desktop's sign-in failed.", DataAccessErrorType.AuthorizationFailed, message ?? string.Empty));
					break;
			}
		}

		private void SetState(DataAccessException exception)
		{
			LoggerHelper.LogDataAccessException(_logger, "Authorization error", exception);
			SetState(new AuthorizationStateChangedArgs(AuthorizationState.Error, exception));
		}

		private void SetState(AuthorizationStateChangedArgs e)
		{
			_state = e;
			var handler = StateChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		private void OnNetworkStateChanged(DataManagerNetworkState networkState)
		{
			var handler = NetworkStateChanged;
			if (handler != null)
			{
				handler(this, new DataManagerNetworkStateChangedArgs(networkState));
			}
		}
	}
}
