namespace ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL
{
	/// <summary>
	/// Class defining the PIXL entry point.
	/// </summary>
	public interface IPixlClient
	{
		/// <summary>
		/// Initializes the client library and prepares the client for making requests.
		/// </summary>
		/// <remarks>It should be called once, only, near the start of a program.</remarks>
		void Initialize();

		/// <summary>
		///  Shuts down the client library.
		/// </summary>
		/// <remarks>It should be called once, only, at the end of a thread.</remarks>
		void Terminate();

		/// <summary>
		/// Creates a new session.
		/// </summary>
		/// <param name="sessionName">Name of the session.</param>
		/// <param name="sessionType">Type of the session.</param>
		/// <returns>The session</returns>
		ISession CreateSession(string sessionName, string sessionType);
	}
}
