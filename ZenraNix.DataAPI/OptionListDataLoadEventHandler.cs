namespace ZenraNix.DataAPI
{
	/// <summary>
	/// A delegate type for hooking up option list data load event.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">An OptionListDataLoadEventArgs that contains the event data.</param>
	/// <remarks>
	/// This delegate provides the method signature
	/// that an option list data event receiver implements in order to receive option list
	/// data notifications. 
	/// </remarks>
	internal delegate void OptionListDataLoadEventHandler(object sender, IOptionListDataLoadEventArgs e);
}
