namespace ZenraNix.DataAPI.XenithServices.Authorization.EikonBus
{
	using System;

	using ZenraNix.DataAPI.DataProvider;

	/// <summary>
	/// Handles all EikonBus communication for the Messaging API.
	/// </summary>
	internal interface IEikonBusConsumer : IProviderService
	{
		/// <summary>
		/// Gets a value indicating whether this <see cref="IEikonBusConsumer"/> is connected.
		/// </summary>
		/// <value>
		///   <c>true</c> if connected; otherwise, <c>false</c>.
		/// </value>
		bool IsConnected { get; }

		/// <summary>
		/// Initiates the connection to the EikonBus.
		/// </summary>
		/// <param name="ownerWindow">The owner window.</param>
		/// <returns>
		///  <see langword="true"/> if this instance is connected; otherwise, <see langword="false"/>.
		/// </returns>
		bool Connect(IntPtr ownerWindow = default(IntPtr));

		/// <summary>
		/// Disconnects this instance.
		/// </summary>
		/// <returns>
		///  <see langword="true"/> if this instance is connected; otherwise, <see langword="false"/>.
		/// </returns>
		bool Disconnect();

		/// <summary>
		/// Determines whether the entitlement is enabled.
		/// </summary>
		/// <param name="entitlementName">Name of the entitlement.</param>
		/// <returns>
		/// <see langword="true"/> if [is entitlement enabled]; otherwise, <see langword="false"/>.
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

		/// <summary>
		/// Gets the XML setting string value.
		/// </summary>
		/// <param name="nodePath">The node path.</param>
		string GetXmlStringValue(string nodePath);

		/// <summary>
		/// Gets the version property boolean value.
		/// </summary>
		/// <param name="versionPropertyName">Name of the version property.</param>
		bool? GetVersionPropertyBoolValue(string versionPropertyName);
	}
}
