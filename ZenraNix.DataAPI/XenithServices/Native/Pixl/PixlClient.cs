namespace ZenraNix.DataAPI.XenithServices.Native.Pixl
{
    using System;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

    [Obfuscation(Exclude = true)]
    public class PixlClient : IPixlClient, IDisposable
    {
        // Fields
        private bool m_isInitialized;
        private static readonly Lazy<PixlClient> s_instance = new Lazy<PixlClient>(CreateInstance);
        private unsafe PIXL_HookUp* m_pHookUp;

        // Methods
        public PixlClient()
        {
            this.m_isInitialized = false;
        }

        private void Destroy()
        {
            this.Terminate();
        }

        ~PixlClient()
        {
            this.Dispose(false);
        }

        private void ReleaseResources()
        {
            this.Terminate();
        }

        public virtual ISession CreateSession(string sessionName,
          string sessionType)
        {
            if (!this.m_isInitialized)
            {
                throw new InvalidOperationException(
                  "PixlClient is not initialized");
            }
            return new Session(sessionName, sessionType);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.Terminate();
            }
            else
            {
                this.Terminate();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the client of this process, initialized.
        /// </summary>
        public static PixlClient Instance
        {
            get
            {
                return s_instance.Value;
            }
        }

        private static PixlClient CreateInstance()
        {
            PixlClient client = new PixlClient();
            client.Initialize();
            return client;
        }

        public virtual unsafe void Initialize()
        {
            if (!this.m_isInitialized)
            {
                this.m_pHookUp = Module1.thePIXLHookUp();
                this.m_isInitialized = true;
            }
        }

        public virtual unsafe void Terminate()
        {
            if (this.m_isInitialized)
            {
                Module1.TerminatePIXL(this.m_pHookUp);
                this.m_pHookUp = null;
                this.m_isInitialized = false;
            }
        }
    }
}
