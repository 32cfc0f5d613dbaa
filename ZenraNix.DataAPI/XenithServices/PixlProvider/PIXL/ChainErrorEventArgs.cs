namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	using System;

	/// <summary>
	/// An error of a chain subscription.
	/// </summary>
	public class ChainErrorEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the text of the error.
		/// </summary>
		public string Message { get; private set; }

		/// <summary>
		/// Gets the error.
		/// </summary>
		public ChainError Error { get; private set; }

		public ChainErrorEventArgs(string message, ChainError error)
		{
			Message = message;
			Error = error;
		}
	}
}
