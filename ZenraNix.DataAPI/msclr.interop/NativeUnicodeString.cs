namespace msclr.interop
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    internal class NativeUnicodeString : context_node_base, IDisposable
    {
        // Fields
        private nint _ip;

        // Methods
        public unsafe NativeUnicodeString(char** _to_object, string _from_object)
        {
            this._ip = Marshal.StringToHGlobalUni(_from_object);
            *_to_object = (char*)this._ip.ToPointer();
        }

        ~NativeUnicodeString()
        {
            this.Dispose(false);
        }

        private void Destroy()
        {
            this.ReleaseResources();
        }

        private void ReleaseResources()
        {
            if (this._ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(this._ip);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
            else
            {
                this.ReleaseResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
