namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
    /// <summary>
    /// State of the service
    /// </summary>
    public enum ServiceState
    {
        /// <summary>
        /// The service state is unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The service is up
        /// </summary>
        Up = 1,

        /// <summary>
        /// The service is down
        /// </summary>
        Down = 2,

        /// <summary>
        /// The service is down and being reconnected
        /// </summary>
        Reconnecting = 3
    }
}
