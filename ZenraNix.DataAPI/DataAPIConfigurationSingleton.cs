namespace ZenraNix.DataAPI
{
	/// <summary>
	/// The process-wide settings of the Data API (chunk size, snapshot time-out).
	/// </summary>
	internal static class DataAPIConfigurationSingleton
	{
		private static IDataAPIConfigurationInternal _current = new DataAPIConfiguration();

		public static IDataAPIConfigurationInternal Current
		{
			get
			{
				return _current;
			}
			set
			{
				_current = value;
			}
		}
	}
}
