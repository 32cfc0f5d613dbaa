namespace ZenraNix.DataAPI.XenithServices.Native.Pixl
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

    internal class Subscription : ISubscription, IDisposable
    {
        // Fields
        internal EventHandler<SubscriptionDataEventArgs>
          m_subscriptionDataEvent;
        internal EventHandler<SubscriptionStatusEventArgs>
          m_subscriptionStatusEvent;
        private unsafe PIXL_USessionSub* m_pSessionSub;
        private unsafe SubscriptionHandler* m_pSubscriptionHandler;
        private unsafe PIXL_SubscribeHandle* m_pSubscribeHandle;

        // Methods
        public unsafe Subscription(PIXL_USessionSub* pSessionSub)
        {
            this.m_pSessionSub = pSessionSub;
            SubscriptionHandler* handler;
            PIXL_SubscribeHandle* handle;
            SubscriptionHandler* handlerBlock
              = (SubscriptionHandler*)Module1.@new(24u);
            bool handlerConstructed = false;
            try
            {
                if (handlerBlock != null)
                {
                    handler = Module1.ConstructSubscriptionHandler(handlerBlock, this);
                    handlerConstructed = true;
                }
                else
                {
                    handler = null;
                    handlerConstructed = true;
                }
            }
            finally
            {
                if (!handlerConstructed)
                {
                    Module1.delete(handlerBlock);
                }
            }
            this.m_pSubscriptionHandler = handler;
            PIXL_SubscribeHandle* handleBlock
              = (PIXL_SubscribeHandle*)Module1.@new(4u);
            bool handleConstructed = false;
            try
            {
                if (handleBlock != null)
                {
                    handle = Module1.ConstructSubscribeHandle(handleBlock);
                    handleConstructed = true;
                }
                else
                {
                    handle = null;
                    handleConstructed = true;
                }
            }
            finally
            {
                if (!handleConstructed)
                {
                    Module1.delete(handleBlock);
                }
            }
            this.m_pSubscribeHandle = handle;
        }

        private void Destroy()
        {
            this.ReleaseResources();
        }

        ~Subscription()
        {
            this.Dispose(false);
        }

        public virtual event EventHandler<SubscriptionDataEventArgs>
          SubscriptionData
        {
            add
            {
                this.m_subscriptionDataEvent
                  = ((EventHandler<SubscriptionDataEventArgs>)
                  Delegate.Combine(
                  this.m_subscriptionDataEvent, value));
            }
            remove
            {
                this.m_subscriptionDataEvent
                  = ((EventHandler<SubscriptionDataEventArgs>)
                  Delegate.Remove(
                  this.m_subscriptionDataEvent, value));
            }
        }

        public virtual event EventHandler<SubscriptionStatusEventArgs>
          SubscriptionStatus
        {
            add
            {
                this.m_subscriptionStatusEvent
                  = ((EventHandler<SubscriptionStatusEventArgs>)
                  Delegate.Combine(
                  this.m_subscriptionStatusEvent, value));
            }
            remove
            {
                this.m_subscriptionStatusEvent
                  = ((EventHandler<SubscriptionStatusEventArgs>)
                  Delegate.Remove(
                  this.m_subscriptionStatusEvent, value));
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
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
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

        public virtual unsafe void Subscribe(SubscriptionRequest request)
        {
            Module1.SubscribeItem(this.m_pSessionSub, this.m_pSubscribeHandle, request.Service, request.Symbol,
                Module1.ToPixlOpenMode(request.Mode), Module1.ToPixlDataModel(request.DataModel), false,
                PIXL_CallbackInfoSub.Record, (byte*)this.m_pSubscriptionHandler + 8,
                PIXL_CallbackInfoSub.Status, (byte*)this.m_pSubscriptionHandler + 12);
        }

        public virtual unsafe void Unsubscribe()
        {
            if (this.m_pSubscribeHandle != null)
            {
                Module1.UnsubscribeRequest(this.m_pSubscribeHandle);
            }
        }

        public virtual unsafe void Pause()
        {
            Module1.PauseRequest(this.m_pSubscribeHandle);
        }

        public virtual unsafe void Resume()
        {
            Module1.ResumeRequest(this.m_pSubscribeHandle);
        }

        private unsafe void ReleaseResources()
        {
            this.Unsubscribe();
            if (this.m_pSubscriptionHandler != null)
            {
                SubscriptionHandler* handler = this.m_pSubscriptionHandler;
                Module1.DestroySubscriptionHandler(handler);
                Module1.delete(handler);
            }
            this.m_pSubscriptionHandler = null;
            if (this.m_pSubscribeHandle != null)
            {
                PIXL_SubscribeHandle* handle = this.m_pSubscribeHandle;
                Module1.DestroySubscribeHandle(handle);
                Module1.delete(handle);
            }
            this.m_pSubscribeHandle = null;
            this.m_pSessionSub = null;
        }
    }
}
