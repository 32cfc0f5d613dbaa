using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.COM
{
    /// <summary>
    /// This needs to be implemented by any com object which will be safely used when something like jscript requests so.
    /// </summary>
    [Serializable]
    public class ObjectSafety : IObjectSafety
    {
        public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            int supportedOption = (int)(ObjectSafetyOptions.INTERFACESAFE_FOR_UNTRUSTED_CALLER | ObjectSafetyOptions.INTERFACESAFE_FOR_UNTRUSTED_DATA);
            pdwSupportedOptions = supportedOption;
            pdwEnabledOptions = supportedOption;
            return 0;
        }

        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            return 0;
        }
    }
}
