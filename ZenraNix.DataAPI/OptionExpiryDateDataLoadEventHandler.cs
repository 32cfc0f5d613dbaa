namespace ZenraNix.DataAPI
{
	/// <summary>
	/// A delegate type for hooking up option expiry date data load event.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">An IOptionExpiryDateDataLoadEventArgs that contains the event data.</param>
	internal delegate void OptionExpiryDateDataLoadEventHandler(object sender, IOptionExpiryDateDataLoadEventArgs e);
}
