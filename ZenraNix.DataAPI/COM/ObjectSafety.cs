using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI.COM
{
    /// <summary>
    /// Implemented by the com objects that something like jscript may request: they claim no safety for untrusted callers or data,
    /// so a script host asks its user before a page drives them.
    /// </summary>
    [Serializable]
    public class ObjectSafety : IObjectSafety
    {
        public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            int supportedOption = 0;
            pdwSupportedOptions = supportedOption;
            pdwEnabledOptions = supportedOption;
            return 0;
        }

        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            return (dwOptionSetMask & dwEnabledOptions) == 0 ? 0 : unchecked((int)0x80004005); // E_FAIL
        }
    }
}
