using System;

namespace CyvaVio.EikonBus.Tools
{
    /// <summary>
    /// Tells who runs this process, to keep each user's bus apart.
    /// </summary>
    internal static class GetUserInformation
    {
        public static string GetLogonId()
        {
            return Environment.UserName;
        }
    }
}
