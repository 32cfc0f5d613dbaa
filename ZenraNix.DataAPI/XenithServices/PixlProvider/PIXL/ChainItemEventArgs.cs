namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	using System;

	/// <summary>
	/// A chain item added, changed or removed.
	/// </summary>
	public class ChainItemEventArgs : EventArgs
	{
		/// <summary>
		/// Gets how the item changed.
		/// </summary>
		public ChainUpdateType UpdateType { get; private set; }

		/// <summary>
		/// Gets the item: its position and its RIC (empty when removed).
		/// </summary>
		public ChainItem Item { get; private set; }

		public ChainItemEventArgs(ChainUpdateType updateType, ChainItem item)
		{
			UpdateType = updateType;
			Item = item;
		}
	}
}
