/*
 * Carries a subscription's new state to event handlers, plus the exception when the state is an
 * error. The two internal constructors decide which case applies.
 */
using System.Runtime.InteropServices;
using ZenraNix.DataAPI.COM;
using ZenraNix.Diagnostics;

namespace ZenraNix.DataAPI
{
	#region SubscriptionStateChangedEventArgs

	/// <summary>
	/// Provides a container for information pertaining
	/// to <see cref="TradeDataProvider.SubscriptionStateChanged"/>.
	/// </summary>
	[Guid("26B7F379-12A7-48FC-BEC0-652A37C6C878")]
	[ProgId("ZenraNixDataAPI.SubscriptionStateChangedEventArgs")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class SubscriptionStateChangedEventArgs : ISubscriptionStateChangedEventArgs
	{
		private IDataAccessException _exception;

		#region Construction

		/// <summary>
		/// Leaves Exception null, because the setter is not called.
		/// </summary>
		internal SubscriptionStateChangedEventArgs(SubscriptionState state)
		{
			State = state;
		}

		/// <summary>
		/// Fixes State to Error, so an exception always comes with the error state.
		/// </summary>
		internal SubscriptionStateChangedEventArgs(DataAccessException ex)
		{
			State = SubscriptionState.Error;
			Exception = ex;
		}

		#endregion

		public SubscriptionState State { get; private set; }

		public IDataAccessException Exception
		{
			get { return _exception; }
			// Stores whatever Checking.NotNull returns for the value.
			private set { _exception = Checking.NotNull("value", value); }
		}
	}

	#endregion
}
