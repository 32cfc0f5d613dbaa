namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	using System;

	/// <summary>
	/// Data of a QoS subscription: the quality of service of the item.
	/// </summary>
	public class QoSDataEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the internal id of the subscription.
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Gets the quality of service.
		/// </summary>
		public QoS QoS { get; private set; }

		public QoSDataEventArgs(int id, QoS qos)
		{
			Id = id;
			QoS = qos;
		}
	}
}
