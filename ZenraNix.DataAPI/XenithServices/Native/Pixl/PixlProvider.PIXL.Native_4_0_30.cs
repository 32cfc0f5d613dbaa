namespace msclr.interop
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    internal class context_node_base
    {
        public context_node_base()
            : base()
        {
        }

        public static bool _Needs_Context = true;
    }

    internal class marshal_context : IDisposable
    {
        // Fields
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        // Methods
        public marshal_context()
            : base()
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

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]  bool A_0)
        {
            if (A_0)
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
                : base()
            {
            }
        }
    }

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
            Module1.FreeRaw((void*)this._ptr);
        }

        private unsafe void ReleaseResources()
        {
            Module1.FreeRaw((void*)this._ptr);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)]  bool A_0)
        {
            if (A_0)
            {
                Module1.FreeRaw((void*)this._ptr);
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

    internal class NativeUnicodeString : context_node_base, IDisposable
    {
        // Fields
        private nint _ip;

        // Methods
        public unsafe NativeUnicodeString(char** _to_object, string _from_object)
            : base()
        {
            nint num1 = Marshal.StringToHGlobalUni(_from_object);
            this._ip = num1;
            *_to_object = (char*)((IntPtr)this._ip).ToPointer();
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
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]  bool A_0)
        {
            if (A_0)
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

namespace ZenraNix.DataAPI.XenithServices.Native.Pixl
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using ns0 = global::ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

    public partial class ChainSubscription : ns0.IChainSubscription, IDisposable
    {
        // Fields
        internal IChainRequest m_request;
        private EventHandler<ns0.SubscriptionStatusEventArgs> m_subscriptionStatusEvent;
        private EventHandler<ns0.ChainErrorEventArgs> m_subscriptionErrorEvent;
        private EventHandler m_chainCompleteEvent;
        private EventHandler<ns0.ChainItemEventArgs> m_chainItemEvent;
        private unsafe PIXL_UChainManager* m_pNativeManager;
        private unsafe ChainSubscriptionHandler* m_pChainHandler;
        private unsafe PIXL_UChainHandle* m_pChainHandle;
        private bool m_isSubscribed;

        // Methods
        internal unsafe ChainSubscription(PIXL_UChainManager* pNativeManager)
            : base()
        {
            this.m_pNativeManager = pNativeManager;
            ChainSubscriptionHandler* num1;
            PIXL_UChainHandle* num2;
            PIXL_UChainHandle* num3
              = (PIXL_UChainHandle*)Module1.@new(4u);
            bool flag1 = false;
            try
            {
                if (num3 != null)
                {
                    num2 = Module1.ConstructChainHandle(num3);
                    flag1 = true;
                }
                else
                {
                    num2 = null;
                    flag1 = true;
                }
            }
            finally
            {
                if (!flag1)
                {
                    Module1.delete(num3);
                }
            }
            this.m_pChainHandle = num2;
            ChainSubscriptionHandler* num4
              = (ChainSubscriptionHandler*)Module1.@new(8u);
            bool flag2 = false;
            try
            {
                if (num4 != null)
                {
                    num1 = Module1.ConstructChainSubscriptionHandler(num4, this);
                    flag2 = true;
                }
                else
                {
                    num1 = null;
                    flag2 = true;
                }
            }
            finally
            {
                if (!flag2)
                {
                    Module1.delete(num4);
                }
            }
            this.m_pChainHandler = num1;
            this.m_subscriptionStatusEvent = null;
            this.m_subscriptionErrorEvent = null;
            this.m_chainCompleteEvent = null;
            this.m_chainItemEvent = null;
            this.m_isSubscribed = false;
            this.m_request = null;
        }

        private void Destroy()
        {
            this.ReleaseResources();
        }

        ~ChainSubscription()
        {
            this.Dispose(false);
        }

        private unsafe void ReleaseResources()
        {
            this.Unsubscribe();
            if (this.m_pChainHandle != null)
            {
                PIXL_UChainHandle* num1 = this.m_pChainHandle;
                Module1.DestroyChainHandle(num1);
                Module1.delete(num1);
                this.m_pChainHandle = null;
            }
            if (this.m_pChainHandler != null)
            {
                ChainSubscriptionHandler* num2 = this.m_pChainHandler;
                Module1.DestroyChainSubscriptionHandler(num2);
                Module1.delete(num2);
                this.m_pChainHandler = null;
            }
        }

        public virtual event EventHandler<ns0.SubscriptionStatusEventArgs>
          SubscriptionStatus
        {
            add
            {
                this.m_subscriptionStatusEvent
                  = ((EventHandler<ns0.SubscriptionStatusEventArgs>)
                  Delegate.Combine(
                  (Delegate)this.m_subscriptionStatusEvent, (Delegate)
                  value));
            }
            remove
            {
                this.m_subscriptionStatusEvent
                  = ((EventHandler<ns0.SubscriptionStatusEventArgs>)
                  Delegate.Remove(
                  (Delegate)this.m_subscriptionStatusEvent, (Delegate)
                  value));
            }
        }

        public virtual event EventHandler<ns0.ChainErrorEventArgs>
          SubscriptionError
        {
            add
            {
                this.m_subscriptionErrorEvent
                  = ((EventHandler<ns0.ChainErrorEventArgs>)
                  Delegate.Combine(
                  (Delegate)this.m_subscriptionErrorEvent, (Delegate)
                  value));
            }
            remove
            {
                this.m_subscriptionErrorEvent
                  = ((EventHandler<ns0.ChainErrorEventArgs>)
                  Delegate.Remove(
                  (Delegate)this.m_subscriptionErrorEvent, (Delegate)
                  value));
            }
        }

        public virtual event EventHandler<ns0.ChainItemEventArgs>
          ChainItemUpdated
        {
            add
            {
                this.m_chainItemEvent
                  = ((EventHandler<ns0.ChainItemEventArgs>)
                  Delegate.Combine(
                  (Delegate)this.m_chainItemEvent, (Delegate)value
                  ));
            }
            remove
            {
                this.m_chainItemEvent
                  = ((EventHandler<ns0.ChainItemEventArgs>)
                  Delegate.Remove(
                  (Delegate)this.m_chainItemEvent, (Delegate)value
                  ));
            }
        }

        public virtual event EventHandler ChainComplete
        {
            add
            {
                this.m_chainCompleteEvent
                  = (EventHandler)
                  Delegate.Combine(
                  (Delegate)this.m_chainCompleteEvent, (Delegate)
                  value);
            }
            remove
            {
                this.m_chainCompleteEvent
                  = (EventHandler)
                  Delegate.Remove(
                  (Delegate)this.m_chainCompleteEvent, (Delegate)
                  value);
            }
        }

        public virtual bool IsSubscribed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_isSubscribed;
            }
        }

        internal void OnSubscriptionStatus(ns0.SubscriptionStatusEventArgs e)
        {
            if (this.m_subscriptionStatusEvent != null)
            {
                this.m_subscriptionStatusEvent(this, e);
            }
        }

        internal void OnSubscriptionError(ns0.ChainErrorEventArgs e)
        {
            if (this.m_subscriptionErrorEvent != null)
            {
                this.m_subscriptionErrorEvent(this, e);
            }
        }

        internal void OnChainComplete()
        {
            if (this.m_chainCompleteEvent != null)
            {
                this.m_chainCompleteEvent(this, EventArgs.Empty);
            }
        }

        internal void OnChainItemUpdated(ns0.ChainItemEventArgs e)
        {
            if (this.m_chainItemEvent != null)
            {
                this.m_chainItemEvent(this, e);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]  bool A_0)
        {
            if (A_0)
            {
                this.Destroy();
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

namespace ZenraNix.DataAPI.XenithServices.Native.Pixl
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using ns0 = global::ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

    internal partial class QoSSubscription : ns0.IQoSSubscription, IDisposable
    {
        // Fields
        internal EventHandler<ns0.QoSDataEventArgs> m_subscriptionDataEvent;
        internal EventHandler<ns0.SubscriptionStatusEventArgs>
          m_subscriptionStatusEvent;
        private unsafe PIXL_USessionSub* m_pSessionSub;
        private unsafe QoSSubscriptionHandler* m_pSubscriptionHandler;
        private unsafe PIXL_SubscribeHandle* m_pSubscribeHandle;

        // Methods
        public unsafe QoSSubscription(PIXL_USessionSub* pSessionSub)
            : base()
        {
            this.m_pSessionSub = pSessionSub;
            QoSSubscriptionHandler* num1;
            PIXL_SubscribeHandle* num2;
            QoSSubscriptionHandler* num4
              = (QoSSubscriptionHandler*)Module1.@new(16u);
            bool flag1 = false;
            try
            {
                if (num4 != null)
                {
                    num1 = Module1.ConstructQoSSubscriptionHandler(num4, this);
                    flag1 = true;
                }
                else
                {
                    num1 = null;
                    flag1 = true;
                }
            }
            finally
            {
                if (!flag1)
                {
                    Module1.delete(num4);
                }
            }
            this.m_pSubscriptionHandler = num1;
            PIXL_SubscribeHandle* num5
              = (PIXL_SubscribeHandle*)Module1.@new(4u);
            bool flag2 = false;
            try
            {
                if (num5 != null)
                {
                    num2 = Module1.ConstructSubscribeHandle(num5);
                    flag2 = true;
                }
                else
                {
                    num2 = null;
                    flag2 = true;
                }
            }
            finally
            {
                if (!flag2)
                {
                    Module1.delete(num5);
                }
            }
            this.m_pSubscribeHandle = num2;
        }

        private void Destroy()
        {
            this.ReleaseResources();
        }

        ~QoSSubscription()
        {
            this.Dispose(false);
        }

        private unsafe void ReleaseResources()
        {
            this.Unsubscribe();
            if (this.m_pSubscriptionHandler != null)
            {
                QoSSubscriptionHandler* num3 = this.m_pSubscriptionHandler;
                Module1.DestroyQoSSubscriptionHandler(num3);
                Module1.delete(num3);
            }
            this.m_pSubscriptionHandler = null;
            if (this.m_pSubscribeHandle != null)
            {
                PIXL_SubscribeHandle* num4 = this.m_pSubscribeHandle;
                Module1.DestroySubscribeHandle(num4);
                Module1.delete(num4);
            }
            this.m_pSubscribeHandle = null;
            this.m_pSessionSub = null;
        }

        public virtual event EventHandler<ns0.QoSDataEventArgs> SubscriptionData
        {
            add
            {
                this.m_subscriptionDataEvent
                  = ((EventHandler<ns0.QoSDataEventArgs>)
                  Delegate.Combine(
                  (Delegate)this.m_subscriptionDataEvent, (Delegate)value
                  ));
            }
            remove
            {
                this.m_subscriptionDataEvent
                  = ((EventHandler<ns0.QoSDataEventArgs>)
                  Delegate.Remove(
                  (Delegate)this.m_subscriptionDataEvent, (Delegate)
                  value));
            }
        }

        public virtual event EventHandler<ns0.SubscriptionStatusEventArgs>
          SubscriptionStatus
        {
            add
            {
                this.m_subscriptionStatusEvent
                  = ((EventHandler<ns0.SubscriptionStatusEventArgs>)
                  Delegate.Combine(
                  (Delegate)this.m_subscriptionStatusEvent, (Delegate)
                  value));
            }
            remove
            {
                this.m_subscriptionStatusEvent
                  = ((EventHandler<ns0.SubscriptionStatusEventArgs>)
                  Delegate.Remove(
                  (Delegate)this.m_subscriptionStatusEvent, (Delegate)
                  value));
            }
        }

        public virtual unsafe int Id
        {
            get
            {
                return Module1.GetSubscribeHandleId(this.m_pSubscribeHandle);
            }
        }

        public virtual unsafe bool IsSubscribed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (this.m_pSubscribeHandle == null)
                {
                    return false;
                }
                return Module1.IsSubscribeHandleSubscribed(this.m_pSubscribeHandle);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]  bool A_0)
        {
            if (A_0)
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

namespace std
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct NativeVectorBuffer
    {
        // Methods
        [SpecialName]
        public static unsafe void MoveAssign(NativeVectorBuffer* A_0, NativeVectorBuffer* A_1)
        {
            *(int*)((nint)A_0 + 16) = 0;
            *(int*)((nint)A_0 + 20) = 0;
            Module1.TidyString(A_0, false, 0u);
            Module1.AssignString(A_0, A_1, 0u, uint.MaxValue);
        }

        [SpecialName]
        public unsafe static void Destroy(NativeVectorBuffer* A_0)
        {
            Module1.TidyString(A_0, true, 0u);
        }
    }

}

namespace ZenraNix.DataAPI.XenithServices.Native.Pixl
{
    using System;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using ns0 = global::ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

    internal partial class Session : ns0.ISession, IDisposable
    {
        // Fields
        internal EventHandler<ns0.ServiceInfoEventArgs> m_serviceInfoEvent;
        internal EventHandler<ns0.SessionInfoEventArgs> m_sessionInfoEvent;
        private unsafe SessionHandler* m_pSessionHandler;
        private unsafe SessionData* m_pSessionData;
        private string m_pName;
        private string m_pType;
        private bool m_isConnected;

        // Methods
        private void Destroy()
        {
            this.ReleaseResources();
        }

        ~Session()
        {
            this.Dispose(false);
        }

        public virtual string Name
        {
            get
            {
                return this.m_pName;
            }
            set
            {
                this.m_pName = value;
            }
        }

        public virtual string Type
        {
            get
            {
                return this.m_pType;
            }
            set
            {
                this.m_pType = value;
            }
        }

        public virtual event EventHandler<ns0.ServiceInfoEventArgs> ServiceInfo
        {
            add
            {
                this.m_serviceInfoEvent
                  = ((EventHandler<ns0.ServiceInfoEventArgs>)Delegate
                  .Combine(
                  (Delegate)this.m_serviceInfoEvent, (Delegate)value));
            }
            remove
            {
                this.m_serviceInfoEvent
                  = ((EventHandler<ns0.ServiceInfoEventArgs>)Delegate
                  .Remove(
                  (Delegate)this.m_serviceInfoEvent, (Delegate)value));
            }
        }

        public virtual event EventHandler<ns0.SessionInfoEventArgs>
          SessionInfo
        {
            add
            {
                this.m_sessionInfoEvent
                  = ((EventHandler<ns0.SessionInfoEventArgs>)Delegate
                  .Combine(
                  (Delegate)this.m_sessionInfoEvent, (Delegate)value));
            }
            remove
            {
                this.m_sessionInfoEvent
                  = ((EventHandler<ns0.SessionInfoEventArgs>)Delegate
                  .Remove(
                  (Delegate)this.m_sessionInfoEvent, (Delegate)value));
            }
        }

        public virtual unsafe int Id
        {
            get
            {
                int* num1;
                num1 = (int*)(((nint)this.m_pSessionData + (((nint)2)
                  * 4)));
                return *num1;
            }
        }

        public virtual unsafe ns0.ISubscription CreateSubscription()
        {
            if (!this.m_isConnected)
            {
                throw new InvalidOperationException("Session not connected"
                  );
            }
            return new Subscription(*(PIXL_USessionSub**)this.m_pSessionData);
        }

        public virtual unsafe ns0.IChainSubscription CreateChainSubscription(
          )
        {
            if (!this.m_isConnected)
            {
                throw new InvalidOperationException("Session not connected"
                  );
            }
            return new ChainSubscription(*(PIXL_UChainManager**)((nint)this.m_pSessionData
              + (((nint)3) * 4)));
        }

        public virtual unsafe ns0.IQoSSubscription CreateQoSSubscription()
        {
            if (!this.m_isConnected)
            {
                throw new InvalidOperationException("Session not connected"
                  );
            }
            return new QoSSubscription(*(PIXL_USessionSub**)this.m_pSessionData);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]  bool A_0)
        {
            if (A_0)
            {
                this.Destroy();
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

    internal partial class Subscription : ns0.ISubscription, IDisposable
    {
        // Fields
        internal EventHandler<ns0.SubscriptionDataEventArgs>
          m_subscriptionDataEvent;
        internal EventHandler<ns0.SubscriptionStatusEventArgs>
          m_subscriptionStatusEvent;
        private unsafe PIXL_USessionSub* m_pSessionSub;
        private unsafe SubscriptionHandler* m_pSubscriptionHandler;
        private unsafe PIXL_SubscribeHandle* m_pSubscribeHandle;

        // Methods
        public unsafe Subscription(PIXL_USessionSub* pSessionSub)
            : base()
        {
            this.m_pSessionSub = pSessionSub;
            SubscriptionHandler* num1;
            PIXL_SubscribeHandle* num2;
            SubscriptionHandler* num4
              = (SubscriptionHandler*)Module1.@new(24u);
            bool flag1 = false;
            try
            {
                if (num4 != null)
                {
                    num1 = Module1.ConstructSubscriptionHandler(num4, this);
                    flag1 = true;
                }
                else
                {
                    num1 = null;
                    flag1 = true;
                }
            }
            finally
            {
                if (!flag1)
                {
                    Module1.delete(num4);
                }
            }
            this.m_pSubscriptionHandler = num1;
            PIXL_SubscribeHandle* num5
              = (PIXL_SubscribeHandle*)Module1.@new(4u);
            bool flag2 = false;
            try
            {
                if (num5 != null)
                {
                    num2 = Module1.ConstructSubscribeHandle(num5);
                    flag2 = true;
                }
                else
                {
                    num2 = null;
                    flag2 = true;
                }
            }
            finally
            {
                if (!flag2)
                {
                    Module1.delete(num5);
                }
            }
            this.m_pSubscribeHandle = num2;
        }

        private void Destroy()
        {
            this.ReleaseResources();
        }

        ~Subscription()
        {
            this.Dispose(false);
        }

        public virtual event EventHandler<ns0.SubscriptionDataEventArgs>
          SubscriptionData
        {
            add
            {
                this.m_subscriptionDataEvent
                  = ((EventHandler<ns0.SubscriptionDataEventArgs>)
                  Delegate.Combine(
                  (Delegate)this.m_subscriptionDataEvent, (Delegate)
                  value));
            }
            remove
            {
                this.m_subscriptionDataEvent
                  = ((EventHandler<ns0.SubscriptionDataEventArgs>)
                  Delegate.Remove(
                  (Delegate)this.m_subscriptionDataEvent, (Delegate)
                  value));
            }
        }

        public virtual event EventHandler<ns0.SubscriptionStatusEventArgs>
          SubscriptionStatus
        {
            add
            {
                this.m_subscriptionStatusEvent
                  = ((EventHandler<ns0.SubscriptionStatusEventArgs>)
                  Delegate.Combine(
                  (Delegate)this.m_subscriptionStatusEvent, (Delegate)
                  value));
            }
            remove
            {
                this.m_subscriptionStatusEvent
                  = ((EventHandler<ns0.SubscriptionStatusEventArgs>)
                  Delegate.Remove(
                  (Delegate)this.m_subscriptionStatusEvent, (Delegate)
                  value));
            }
        }

        public virtual unsafe int Id
        {
            get
            {
                return Module1.GetSubscribeHandleId(this.m_pSubscribeHandle);
            }
        }

        public virtual unsafe bool IsSubscribed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (this.m_pSubscribeHandle == null)
                {
                    return false;
                }
                return Module1.IsSubscribeHandleSubscribed(this.m_pSubscribeHandle);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]  bool A_0)
        {
            if (A_0)
            {
                this.Destroy();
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

    [Obfuscation(Exclude = true)]
    public partial class PixlClient : ns0.IPixlClient, IDisposable
    {
        // Fields
        private bool m_isInitialized;

        // Methods
        public PixlClient()
            : base()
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

        public virtual ns0.ISession CreateSession(string sessionName,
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
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]  bool A_0)
        {
            if (A_0)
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
    }
}
