/*
 * Reads TSI provider settings from a .config file. Each constructor first resolves a base
 * directory: the Bin folder under the app domain base directory if it exists, otherwise the base
 * directory itself. It then opens either the given file or the assembly's own config file from
 * there. When the TSIProviderSettings section is present, its two flags are copied and the XML of
 * the named TSI configuration is taken from the section's list.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    public class TSIProviderConfiguration
    {
        public const string SectionName = "TSIProviderSettings";

        public TSIProviderConfiguration()
        {
            // Must run before LoadConfiguration, which builds the file path from DefaultPath.
            ResolveDefaultPath(null);
            LoadConfiguration(this.GetType().Assembly, null);
        }

        internal TSIProviderConfiguration(string configFile)
        {
            ResolveDefaultPath(null);
            LoadConfiguration(this.GetType().Assembly, configFile);
        }

        public bool EnableTimings { get; private set; }

        public bool EnablePartialDataNotifications { get; private set; }

        public TSIDataSettings TSIData { get; private set; }

        private string DefaultPath { get; set; }

        /// <summary>
        /// Takes the first entry whose name matches the section's Configuration value by ordinal,
        /// case-sensitive comparison. With no match, Configuration is left unset, while Path is
        /// still DefaultPath.
        /// </summary>
        private TSIDataSettings LoadTSIDataSettings(TSIProviderConfigurationSection section)
        {
            var tsiItem = section.TSIConfigurations;

            var result = new TSIDataSettings();
            result.Path = DefaultPath;

            foreach (TSIConfigurationElement cfg in tsiItem)
                if (string.CompareOrdinal(cfg.Name, section.Configuration) == 0)
                {
                    result.Configuration = cfg.Xml;
                    break;
                }

            return (result);
        }

        private void LoadConfiguration(Assembly assembly, string configFile)
        {
            // Configuration file path
            string assemblyFullName = assembly.ManifestModule.ScopeName + ".config";
            string fileName = null;

            // A given configFile is taken relative to DefaultPath. Otherwise the module scope name
            // plus ".config" is used, so "X.dll" gives "X.dll.config".
            if (!string.IsNullOrEmpty(configFile))
                fileName = Path.Combine(DefaultPath, configFile);
            else
                fileName = Path.Combine(DefaultPath, assemblyFullName);

            TSIProviderConfigurationSection section;

            // Load and initialize
            try
            {
                System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(
                    new ExeConfigurationFileMap { ExeConfigFilename = fileName }, ConfigurationUserLevel.None);

                section = config.GetSection(SectionName) as TSIProviderConfigurationSection;
            }
            catch (Exception ex)
            {
                // Any failure while opening the file or reading the section is rethrown with the
                // file name included.
                throw new ConfigurationErrorsException(
                    string.Format("Error loading the TSI.NET configuration file '{0}'", fileName), ex);
            }

            // Without the section, both flags stay false and TSIData stays null.
            if (null != section)
            {
                EnableTimings = section.EnableTimings;
                EnablePartialDataNotifications = section.EnablePartialDataNotifications;
                TSIData = LoadTSIDataSettings(section);
            }
        }

        private void ResolveDefaultPath(string path)
        {
            string baseDirectory = System.Reflection.Assembly.GetAssembly(this.GetType()).Location;
            string pathToClient = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bin");

            if (!System.IO.Directory.Exists(pathToClient))
                pathToClient = AppDomain.CurrentDomain.BaseDirectory;

            // A rooted path replaces the base only if that directory exists, and a relative one is
            // tried under the current base. If the directory doesn't exist, the base stays as it
            // was.
            if (!string.IsNullOrEmpty(path))
                if (System.IO.Path.IsPathRooted(path))
                {
                    if (System.IO.Directory.Exists(path))
                    {
                        pathToClient = path;
                    }
                }
                else
                {
                    string tempPath = System.IO.Path.Combine(pathToClient, path);
                    if (System.IO.Directory.Exists(tempPath))
                    {
                        pathToClient = tempPath;
                    }
                }

            DefaultPath = pathToClient;
        }
    }
}
