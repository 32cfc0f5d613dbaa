using System;

namespace ZenraNix.DataAPI 
{
	/// <summary>
	/// A delegate type for handling subscription state changing events.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A SubscriptionStateChangedArgs that contains the event data.</param>
	/// <remarks>
	/// This delegate is used by the asynchronous operations of the Subscription classes 
	/// such as <see cref="IQuoteSubscription.Subscribe(int, bool, bool)"/> or 
	/// <see cref="ITimeSeriesSubscription.Subscribe(string, IntervalType, int, SessionClassification, DateTime, DateTime, double, System.Collections.Generic.IEnumerable{string}, float, int, int, bool)"/>
	/// to provide the method signature that an asynchronous operation handler implements in order to receive
	/// notifications that a symbol was changing.
	/// </remarks>
	public delegate void SubscriptionStateChangedHandler (object sender, ISubscriptionStateChangedEventArgs e);
}
