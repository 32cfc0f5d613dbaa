using System.Runtime.InteropServices;

namespace CyvaVio.EikonBus.Tools
{
    internal class WaitNamedPipeWrapper
    {
        /// <summary>
        ///     Use the default time-out specified in a call to the CreateNamedPipe function.
        ///     http://msdn.microsoft.com/library/default.asp?url=/library/en-us/ipc/base/createnamedpipe.asp.
        /// </summary>
        public const uint NmpWaitUseDefaultWait = 0x00000000;

        /// <summary>
        ///     Wait forever.
        ///     http://msdn.microsoft.com/library/default.asp?url=/library/en-us/ipc/base/createnamedpipe.asp.
        /// </summary>
        public const uint NmpWaitWaitForever = 0xFFFFFFFF;

        [DllImport("kernel32.dll")]
        public static extern bool WaitNamedPipe(string namedPipeName, uint timeOut);
    }
}
