/*
 * Holds a configuration string and a path that only code in this assembly can create or set.
 */
namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    public class TSIDataSettings
    {
        public string Configuration { get; internal set; }

        public string Path { get; internal set; }

        internal TSIDataSettings()
        {
            
        }
    }
}
