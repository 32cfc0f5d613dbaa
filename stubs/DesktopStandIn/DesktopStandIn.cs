// Stand-in for the desktop host's EikonBus services: the desktop runs the bus server and answers
// EikonBusConsumer's requests for settings, version properties, XML settings, the status of its
// sign-in (AAA) session and the entitlements of the signed-in user. This one computes its answers
// from a settings file (stubs/data/desktop.settings); it stands in for the sign-in service too: the
// session is "Refreshed" while the file names a signed-in user, else "LoginNeeded".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CyvaVio.EikonBus.Client;
using CyvaVio.EikonBus.Server;

namespace Stubs.Desktop
{
    /// <summary>
    /// Starts the desktop's bus server and answers requests on its request channel from a settings file.
    /// </summary>
    public class DesktopStandIn
    {
        /// <summary>
        /// The bus server and request channel that EikonBusWrapper uses.
        /// </summary>
        public const string ServerName = "EikonBus";
        public const string RequestChannelName = "ZenraNix.Desktop.Requests";

        /// <summary>
        /// The setting that holds the status of the desktop's sign-in (AAA) session.
        /// </summary>
        public const string AAAStatusSettingName = "AAA.STATUS";

        private const int ConnectTimeoutMs = 5000;

        private readonly string _settingsPath;
        private readonly string _serverName;
        private Dictionary<string, Dictionary<string, string>> _sections;
        private Server _server;
        private LocalGateway _gateway;

        /// <param name="settingsPath">The settings file; default: desktop.settings in $ZENRANIX_STUBS_DATA, else the copy of stubs/data beside this assembly.</param>
        /// <param name="serverName">The bus server to start.</param>
        public DesktopStandIn(string settingsPath = null, string serverName = ServerName)
        {
            var dataFolder = Environment.GetEnvironmentVariable("ZENRANIX_STUBS_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data");
            _settingsPath = settingsPath ?? Path.Combine(dataFolder, "desktop.settings");
            _serverName = serverName;
        }

        public void Start()
        {
            _sections = ReadSections(_settingsPath);
            _server = new Server(_serverName);
            _server.Start();

            _gateway = new LocalGateway();
            var channel = new Channel(_serverName, RequestChannelName)
            {
                SyncMessageHandler = request => Encoding.UTF8.GetBytes(Answer(Encoding.UTF8.GetString(request)))
            };
            _gateway.Connect(channel, ConnectTimeoutMs);
            _gateway.Subscribe(channel);
        }

        public void Stop()
        {
            _gateway.Dispose();
            _server.Stop();
        }

        // "<verb>\n<name>" -> "OK\n<value>" or "NotFound" (the text EikonBusConsumer defines)
        private string Answer(string request)
        {
            var parts = request.Split(new[] { '\n' }, 2);
            var name = parts.Length == 2 ? parts[1] : string.Empty;
            string value = null;
            switch (parts[0])
            {
                case "GetSetting":
                    value = name == AAAStatusSettingName ? (string.IsNullOrEmpty(Find("user", "signedin")) ? "LoginNeeded" : "Refreshed") : Find("settings", name);
                    break;
                case "GetVersionProperty":
                    value = Find("versionproperties", name);
                    break;
                case "GetXml":
                    value = Find("xml", name);
                    break;
                case "IsEntitlementEnabled":
                    var users = Find("entitlements", name);
                    if (users != null)
                    {
                        var signedIn = Find("user", "signedin");
                        value = Array.Exists(users.Split(','), user => user.Trim() == signedIn) ? "true" : "false";
                    }
                    break;
            }

            return value == null ? "NotFound" : "OK\n" + value;
        }

        private string Find(string section, string name)
        {
            Dictionary<string, string> values;
            string value;
            return _sections.TryGetValue(section, out values) && values.TryGetValue(name, out value) ? value : null;
        }

        // "[section]" lines, then "name=value" lines; "#" starts a comment line
        private static Dictionary<string, Dictionary<string, string>> ReadSections(string path)
        {
            var sections = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> section = null;
            foreach (var rawLine in File.ReadAllLines(path))
            {
                var line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = new Dictionary<string, string>();
                    sections[line.Substring(1, line.Length - 2)] = section;
                }
                else
                {
                    var equals = line.IndexOf('=');
                    section[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }

            return sections;
        }
    }
}
