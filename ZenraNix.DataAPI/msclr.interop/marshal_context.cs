namespace msclr.interop
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    internal class marshal_context : IDisposable
    {
        // Fields
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        // Methods
        public marshal_context()
        {
        }

        private void DisposeCleanupList()
        {
            LinkedList<object>.Enumerator enumerator = this._clean_up_list.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    IDisposable disposable = enumerator.Current as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                while (enumerator.MoveNext());
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeCleanupList();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public unsafe sbyte* MarshalString(ref string _from)
        {
            return marshal_context.MarshalHelper.marshal_as(ref _from, this._clean_up_list);
        }

        // Nested Types
        public class MarshalHelper
        {
            // Methods
            public MarshalHelper()
            {
            }
        }
    }
}
