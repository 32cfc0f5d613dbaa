namespace ZenraNix.DataAPI.XenithServices.Native.Pixl
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

    internal class QoSSubscription : IQoSSubscription, IDisposable
    {
        // Fields
        internal EventHandler<QoSDataEventArgs> m_subscriptionDataEvent;
        internal EventHandler<SubscriptionStatusEventArgs>
          m_subscriptionStatusEvent;
        private unsafe PIXL_USessionSub* m_pSessionSub;
        private unsafe QoSSubscriptionHandler* m_pSubscriptionHandler;
        private unsafe PIXL_SubscribeHandle* m_pSubscribeHandle;

        // Methods
        public unsafe QoSSubscription(PIXL_USessionSub* pSessionSub)
        {
            this.m_pSessionSub = pSessionSub;
            QoSSubscriptionHandler* handler;
            PIXL_SubscribeHandle* handle;
            QoSSubscriptionHandler* handlerBlock
              = (QoSSubscriptionHandler*)Module1.@new(16u);
            bool handlerConstructed = false;
            try
            {
                if (handlerBlock != null)
                {
                    handler = Module1.ConstructQoSSubscriptionHandler(handlerBlock, this);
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

        ~QoSSubscription()
        {
            this.Dispose(false);
        }

        private unsafe void ReleaseResources()
        {
            this.Unsubscribe();
            if (this.m_pSubscriptionHandler != null)
            {
                QoSSubscriptionHandler* handler = this.m_pSubscriptionHandler;
                Module1.DestroyQoSSubscriptionHandler(handler);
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

        public virtual event EventHandler<QoSDataEventArgs> SubscriptionData
        {
            add
            {
                this.m_subscriptionDataEvent
                  = ((EventHandler<QoSDataEventArgs>)
                  Delegate.Combine(
                  this.m_subscriptionDataEvent, value));
            }
            remove
            {
                this.m_subscriptionDataEvent
                  = ((EventHandler<QoSDataEventArgs>)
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

        public virtual unsafe void Subscribe(QoSRequest request)
        {
            Module1.SubscribeItem(this.m_pSessionSub, this.m_pSubscribeHandle, PixlProvider.Constants.SERVICE_NAME, request.Symbol,
                PIXL_PSOpenMode.OpenMode.ImageAndUpdates, PIXL_PSSubDataModel.DataModel.Combined, true,
                PIXL_CallbackInfoSub.Status, (byte*)this.m_pSubscriptionHandler + 4,
                PIXL_CallbackInfoSub.QoS, (byte*)this.m_pSubscriptionHandler + 8);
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
    }
}
