namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	using System;

	/// <summary>
	/// State of the connection of a session.
	/// </summary>
	public enum SessionInfo
	{
		/// <summary>
		/// The session is connected.
		/// </summary>
		Up,

		/// <summary>
		/// The session lost its connection.
		/// </summary>
		Down
	}

	/// <summary>
	/// Information about a session: a title and its text; the text of a connection event names the state ("Up" or "Down").
	/// </summary>
	public class SessionInfoEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the title of the information.
		/// </summary>
		public string Title { get; private set; }

		/// <summary>
		/// Gets the text of the information.
		/// </summary>
		public string Data { get; private set; }

		/// <summary>
		/// Gets the state of the connection the information reports.
		/// </summary>
		public SessionInfo Info
		{
			get { return string.Equals(Data, SessionInfo.Up.ToString(), StringComparison.OrdinalIgnoreCase) ? SessionInfo.Up : SessionInfo.Down; }
		}

		public SessionInfoEventArgs(string title, string data)
		{
			Title = title;
			Data = data;
		}
	}
}
