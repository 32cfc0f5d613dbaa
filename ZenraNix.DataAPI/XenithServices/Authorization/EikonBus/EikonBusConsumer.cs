namespace ZenraNix.DataAPI.XenithServices.Authorization.EikonBus
{
	using System;
	using System.Globalization;

	// The text on the desktop's request channel (UTF-8), one request, one answer:
	//   request: "<verb>\n<name>"   verb: GetSetting | GetVersionProperty | GetXml | IsEntitlementEnabled
	//   answer:  "OK\n<value>"      the value is the rest of the text (XML may span lines);
	//                               IsEntitlementEnabled and GetVersionProperty answer "true" or "false"
	//            "NotFound"         the desktop has no such name: the caller's default is returned

	/// <summary>
	/// Asks the desktop for settings, version properties, XML settings and entitlements over the EikonBus.
	/// </summary>
	internal class EikonBusConsumer : IEikonBusConsumer
	{
		private const string Found = "OK\n";

		private readonly IEikonBusWrapper _eikonBusWrapper;

		/// <param name="eikonBusWrapper">The bus.</param>
		public EikonBusConsumer(IEikonBusWrapper eikonBusWrapper)
		{
			_eikonBusWrapper = eikonBusWrapper;
		}

		public bool IsConnected
		{
			get { return _eikonBusWrapper.AreChannelsOpen; }
		}

		public bool Connect(IntPtr ownerWindow = default(IntPtr))
		{
			return _eikonBusWrapper.OpenAndSubscribeToChannels(EikonBusWrapper.ServerName);
		}

		public bool Disconnect()
		{
			return _eikonBusWrapper.Unsubscribe();
		}

		public bool IsEntitlementEnabled(string entitlementName)
		{
			return GetBoolValue("IsEntitlementEnabled", entitlementName) == true;
		}

		public int GetSettingValue(string settingName, int defaultValue)
		{
			int value;
			return int.TryParse(Ask("GetSetting", settingName), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public string GetSettingStringValue(string settingName, string defaultValue)
		{
			return Ask("GetSetting", settingName) ?? defaultValue;
		}

		public string GetXmlStringValue(string nodePath)
		{
			return Ask("GetXml", nodePath);
		}

		public bool? GetVersionPropertyBoolValue(string versionPropertyName)
		{
			return GetBoolValue("GetVersionProperty", versionPropertyName);
		}

		private bool? GetBoolValue(string verb, string name)
		{
			bool value;
			return bool.TryParse(Ask(verb, name), out value) ? value : (bool?)null;
		}

		/// <summary>
		/// Returns the desktop's value, or null when it has none or cannot be reached.
		/// </summary>
		private string Ask(string verb, string name)
		{
			string response;
			if (_eikonBusWrapper.SendMessage(verb + "\n" + name, out response) && response.StartsWith(Found, StringComparison.Ordinal))
			{
				return response.Substring(Found.Length);
			}

			return null;
		}
	}
}
