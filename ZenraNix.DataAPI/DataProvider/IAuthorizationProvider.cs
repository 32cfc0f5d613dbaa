using System;

namespace ZenraNix.DataAPI.DataProvider
{
    internal interface IAuthorizationProvider
    {
        #region Methods
        /// <summary>
        /// Connects to the server to get authorization.
        /// </summary>
        void Connect();
        /// <summary>
        /// Closes the connection to the server.
        /// </summary>
        void Close();
        #endregion Methods

        #region Events
        /// <summary>
        /// Authorization changes and network changes come through separate events, so a handler
        /// that needs both must subscribe to both.
        /// </summary>
        event AuthorizationStateChangedEventHandler StateChanged;
        event DataManagerNetworkStateChangedEventHandler NetworkStateChanged;
        #endregion Events

        #region Properties
        IDataAccessException Exception { get; }
        AuthorizationState State { get; }
        #endregion Properties
    }
}
