namespace ZenraNix.DataAPI.XenithServices.Native.Pixl
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using msclr.interop;
    using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

    public class ChainSubscription : IChainSubscription, IDisposable
    {
        // Fields
        internal IChainRequest m_request;
        private EventHandler<SubscriptionStatusEventArgs> m_subscriptionStatusEvent;
        private EventHandler<ChainErrorEventArgs> m_subscriptionErrorEvent;
        private EventHandler m_chainCompleteEvent;
        private EventHandler<ChainItemEventArgs> m_chainItemEvent;
        private unsafe PIXL_UChainManager* m_pNativeManager;
        private unsafe ChainSubscriptionHandler* m_pChainHandler;
        private unsafe PIXL_UChainHandle* m_pChainHandle;
        private bool m_isSubscribed;

        // Methods
        internal unsafe ChainSubscription(PIXL_UChainManager* pNativeManager)
        {
            this.m_pNativeManager = pNativeManager;
            ChainSubscriptionHandler* handler;
            PIXL_UChainHandle* handle;
            PIXL_UChainHandle* handleBlock
              = (PIXL_UChainHandle*)Module1.@new(4u);
            bool handleConstructed = false;
            try
            {
                if (handleBlock != null)
                {
                    handle = Module1.ConstructChainHandle(handleBlock);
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
            this.m_pChainHandle = handle;
            ChainSubscriptionHandler* handlerBlock
              = (ChainSubscriptionHandler*)Module1.@new(8u);
            bool handlerConstructed = false;
            try
            {
                if (handlerBlock != null)
                {
                    handler = Module1.ConstructChainSubscriptionHandler(handlerBlock, this);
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
            this.m_pChainHandler = handler;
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
                PIXL_UChainHandle* handle = this.m_pChainHandle;
                Module1.DestroyChainHandle(handle);
                Module1.delete(handle);
                this.m_pChainHandle = null;
            }
            if (this.m_pChainHandler != null)
            {
                ChainSubscriptionHandler* handler = this.m_pChainHandler;
                Module1.DestroyChainSubscriptionHandler(handler);
                Module1.delete(handler);
                this.m_pChainHandler = null;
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

        public virtual event EventHandler<ChainErrorEventArgs>
          SubscriptionError
        {
            add
            {
                this.m_subscriptionErrorEvent
                  = ((EventHandler<ChainErrorEventArgs>)
                  Delegate.Combine(
                  this.m_subscriptionErrorEvent, value));
            }
            remove
            {
                this.m_subscriptionErrorEvent
                  = ((EventHandler<ChainErrorEventArgs>)
                  Delegate.Remove(
                  this.m_subscriptionErrorEvent, value));
            }
        }

        public virtual event EventHandler<ChainItemEventArgs>
          ChainItemUpdated
        {
            add
            {
                this.m_chainItemEvent
                  = ((EventHandler<ChainItemEventArgs>)
                  Delegate.Combine(
                  this.m_chainItemEvent, value));
            }
            remove
            {
                this.m_chainItemEvent
                  = ((EventHandler<ChainItemEventArgs>)
                  Delegate.Remove(
                  this.m_chainItemEvent, value));
            }
        }

        public virtual event EventHandler ChainComplete
        {
            add
            {
                this.m_chainCompleteEvent
                  = (EventHandler)
                  Delegate.Combine(
                  this.m_chainCompleteEvent, value);
            }
            remove
            {
                this.m_chainCompleteEvent
                  = (EventHandler)
                  Delegate.Remove(
                  this.m_chainCompleteEvent, value);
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

        internal void OnSubscriptionStatus(SubscriptionStatusEventArgs e)
        {
            if (this.m_subscriptionStatusEvent != null)
            {
                this.m_subscriptionStatusEvent(this, e);
            }
        }

        internal void OnSubscriptionError(ChainErrorEventArgs e)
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

        internal void OnChainItemUpdated(ChainItemEventArgs e)
        {
            if (this.m_chainItemEvent != null)
            {
                this.m_chainItemEvent(this, e);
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

        public virtual unsafe void Subscribe(string service, IChainRequest request)
        {
            this.m_request = request;
            string symbol = request.Symbol;
            PIXL_Result result;
            Module1.ConstructResult(&result);
            using (marshal_context context = new marshal_context())
            {
                PIXL_UTopic topic;
                Module1.ConstructTopic(&topic, context.MarshalString(ref service), context.MarshalString(ref symbol));
                PIXL_UChainMode chainMode;
                Module1.ConstructChainMode(&chainMode, true);
                PIXL_UChainRequest chainRequest;
                Module1.ConstructChainRequest(&chainRequest, &topic, PIXL_PSOpenMode.OpenMode.ImageAndUpdates, &chainMode, (PIXL_UChainArticleCallback*)this.m_pChainHandler);
                try
                {
                    Module1.SubscribeChain(this.m_pNativeManager, &chainRequest, this.m_pChainHandle, &result);
                    if (!Module1.IsResultOk(&result))
                    {
                        throw new InvalidOperationException(Module1.GetResultMessage(&result));
                    }
                    this.m_isSubscribed = true;
                }
                finally
                {
                    Module1.DestroyResult(&result);
                    Module1.DestroyChainRequest(&chainRequest);
                    Module1.DestroyChainMode(&chainMode);
                    Module1.DestroyTopic(&topic);
                }
            }
        }

        public virtual unsafe void Unsubscribe()
        {
            if (this.m_isSubscribed)
            {
                this.m_isSubscribed = false;
                Module1.UnsubscribeChain(this.m_pChainHandle);
            }
        }
    }
}
