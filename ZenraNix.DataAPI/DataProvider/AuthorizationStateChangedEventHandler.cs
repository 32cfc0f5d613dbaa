namespace ZenraNix.DataAPI.DataProvider
{
	/// <summary>
	/// A delegate type for handling authorization responses.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A AuthorizationStateChangedArgs that contains the event data.</param>
	/// <remarks>
	/// This delegate is used by the <see cref="IAuthorizationProvider"/> to provide the method signature
	/// that an authorization response handler implements in order to receive authorization responses.
	/// </remarks>
	internal delegate void AuthorizationStateChangedEventHandler(object sender, AuthorizationStateChangedArgs e);
}
