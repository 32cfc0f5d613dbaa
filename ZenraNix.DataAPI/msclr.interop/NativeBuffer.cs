namespace msclr.interop
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    internal partial class NativeBuffer : context_node_base, IDisposable
    {
        // Fields
        private unsafe sbyte* _ptr;

        // Methods
        ~NativeBuffer()
        {
            this.Dispose(false);
        }

        private unsafe void Destroy()
        {
            Module1.FreeRaw(this._ptr);
        }

        private unsafe void ReleaseResources()
        {
            Module1.FreeRaw(this._ptr);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Module1.FreeRaw(this._ptr);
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
