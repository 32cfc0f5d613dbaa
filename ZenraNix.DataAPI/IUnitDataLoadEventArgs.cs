namespace ZenraNix.DataAPI {
    /// <summary>
    /// Unit Data Load Event Args interface
    /// </summary>
    internal interface IUnitDataLoadEventArgs {
		/// <summary>
		/// Units collection
		/// </summary>
		IUnitCollection Data { get; }
	}
}
