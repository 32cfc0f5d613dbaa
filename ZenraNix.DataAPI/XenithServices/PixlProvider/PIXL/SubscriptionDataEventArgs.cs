namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	using System;

	/// <summary>
	/// Data of a level 1 subscription: the image, then each update.
	/// </summary>
	public class SubscriptionDataEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the internal id of the subscription.
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the data is the image (else an update).
		/// </summary>
		public bool IsImage { get; private set; }

		/// <summary>
		/// Gets the fields of the record: all of them in an image, the changed ones in an update.
		/// </summary>
		public IQuoteItemDictionary Quote { get; private set; }

		public SubscriptionDataEventArgs(int id, bool isImage, IQuoteItemDictionary quote)
		{
			Id = id;
			IsImage = isImage;
			Quote = quote;
		}
	}
}
