namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	/// <summary>
	/// The quality of service of an item.
	/// </summary>
	public class QoS
	{
		/// <summary>
		/// Gets the item.
		/// </summary>
		public string RIC { get; private set; }

		/// <summary>
		/// Gets the delay of the data in seconds; 0 when the data is real time.
		/// </summary>
		public int Delay { get; private set; }

		public QoS(string ric, int delay)
		{
			RIC = ric;
			Delay = delay;
		}
	}
}
