namespace ZenraNix.DataAPI.XenithServices.Authorization
{
	/// <summary>
	/// Retrieves entitlements and settings.
	/// </summary>
	internal interface IEntitlementRetriever
	{
		/// <summary>
		/// Determines whether the entitlement is enabled.
		/// </summary>
		/// <param name="entitlementName">Name of the entitlement.</param>
		/// <returns>
		/// <see langword="true"/> if the entitlement is enabled; otherwise, <see langword="false"/>.
		/// </returns>
		bool IsEntitlementEnabled(string entitlementName);

		/// <summary>
		/// Gets the setting value.
		/// </summary>
		/// <param name="settingName">Name of the setting.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The setting value.</returns>
		int GetSettingValue(string settingName, int defaultValue);

		/// <summary>
		/// Gets the setting string value.
		/// </summary>
		/// <param name="settingName">Name of the setting.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The setting string value.</returns>
		string GetSettingStringValue(string settingName, string defaultValue);
	}
}
