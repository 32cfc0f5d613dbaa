/*
 * A collection of TSIConfigurationElement entries, keyed by each element's Name attribute. Its
 * index setter replaces the entry at a given position.
 */
using System.Configuration;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class TSIConfigurationElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new TSIConfigurationElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((TSIConfigurationElement) element).Name;
        }

        public TSIConfigurationElement this[int index]
        {
            get { return (TSIConfigurationElement)BaseGet(index); }
            // Removes the current entry first, so the new one takes its position instead of
            // pushing it along.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }
    }
}
