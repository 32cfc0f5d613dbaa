namespace ZenraNix.DataAPI
{
	/// <summary>
	/// A delegate type for handling quote data load event.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="IQuoteDataLoadEventArgs"/> that contains the event data.</param>
	/// <remarks>
	/// This delegate is used by the <see cref="IQuoteSubscription"></see> to provide the method signature
	/// that an subscription handler implements in order to receive notifications that data is available for quotes.
	/// The event subscriber retrieves quote data from <see cref="IQuoteDataLoadEventArgs.Quote"/> property.
	/// </remarks>
	public delegate void QuoteDataLoadEventHandler(object sender, IQuoteDataLoadEventArgs e);
}
