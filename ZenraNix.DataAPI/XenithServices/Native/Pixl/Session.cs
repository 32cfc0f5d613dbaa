namespace ZenraNix.DataAPI.XenithServices.Native.Pixl
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using msclr.interop;
    using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

    internal class Session : ISession, IDisposable
    {
        // Fields
        internal EventHandler<ServiceInfoEventArgs> m_serviceInfoEvent;
        internal EventHandler<SessionInfoEventArgs> m_sessionInfoEvent;
        private unsafe SessionHandler* m_pSessionHandler;
        private unsafe SessionData* m_pSessionData;
        private string m_pName;
        private string m_pType;
        private bool m_isConnected;

        // Methods
        internal Session(string sessionName, string sessionType)
        {
            this.m_pName = sessionName;
            this.m_pType = sessionType;
            this.m_isConnected = false;
        }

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

        public virtual event EventHandler<ServiceInfoEventArgs> ServiceInfo
        {
            add
            {
                this.m_serviceInfoEvent
                  = ((EventHandler<ServiceInfoEventArgs>)Delegate
                  .Combine(
                  this.m_serviceInfoEvent, value));
            }
            remove
            {
                this.m_serviceInfoEvent
                  = ((EventHandler<ServiceInfoEventArgs>)Delegate
                  .Remove(
                  this.m_serviceInfoEvent, value));
            }
        }

        public virtual event EventHandler<SessionInfoEventArgs>
          SessionInfo
        {
            add
            {
                this.m_sessionInfoEvent
                  = ((EventHandler<SessionInfoEventArgs>)Delegate
                  .Combine(
                  this.m_sessionInfoEvent, value));
            }
            remove
            {
                this.m_sessionInfoEvent
                  = ((EventHandler<SessionInfoEventArgs>)Delegate
                  .Remove(
                  this.m_sessionInfoEvent, value));
            }
        }

        public virtual unsafe int Id
        {
            get
            {
                return *(int*)((nint)this.m_pSessionData + 8);
            }
        }

        public virtual unsafe ISubscription CreateSubscription()
        {
            if (!this.m_isConnected)
            {
                throw new InvalidOperationException("Session not connected"
                  );
            }
            return new Subscription(*(PIXL_USessionSub**)this.m_pSessionData);
        }

        public virtual unsafe IChainSubscription CreateChainSubscription(
          )
        {
            if (!this.m_isConnected)
            {
                throw new InvalidOperationException("Session not connected"
                  );
            }
            return new ChainSubscription(*(PIXL_UChainManager**)((nint)this.m_pSessionData
              + 12));
        }

        public virtual unsafe IQoSSubscription CreateQoSSubscription()
        {
            if (!this.m_isConnected)
            {
                throw new InvalidOperationException("Session not connected"
                  );
            }
            return new QoSSubscription(*(PIXL_USessionSub**)this.m_pSessionData);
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

        /// <summary>
        /// Opens the session and its chain manager, then starts its events (session and service info).
        /// </summary>
        public virtual unsafe void Connect()
        {
            if (this.m_isConnected)
            {
                return;
            }
            if (this.m_pSessionHandler == null)
            {
                this.m_pSessionHandler = Module1.ConstructSessionHandler((SessionHandler*)Module1.@new(8u), this);
            }
            PIXL_Result result;
            Module1.ConstructResult(&result);
            try
            {
                PIXL_USessionSub* pSessionSub;
                using (marshal_context context = new marshal_context())
                {
                    pSessionSub = Module1.OpenSessionSub(context.MarshalString(ref this.m_pName), context.MarshalString(ref this.m_pType), (PIXL_SessionSubCallback*)this.m_pSessionHandler, &result);
                }
                if (!Module1.IsResultOk(&result))
                {
                    throw new InvalidOperationException(Module1.GetResultMessage(&result));
                }
                SessionData* pSessionData = (SessionData*)Module1.@new(16u);
                *(PIXL_USessionSub**)pSessionData = pSessionSub;
                *(int*)((nint)pSessionData + 8) = Module1.GetSessionSubId(pSessionSub);
                *(PIXL_UChainManager**)((nint)pSessionData + 12) = Module1.OpenChainManager(pSessionSub, &result);
                this.m_pSessionData = pSessionData;
            }
            finally
            {
                Module1.DestroyResult(&result);
            }
            this.m_isConnected = true;
            Module1.DispatchSessionEvents(*(PIXL_USessionSub**)this.m_pSessionData);
        }

        /// <summary>
        /// Closes the chain manager and the session: their subscriptions get no more data.
        /// </summary>
        public virtual unsafe void Close()
        {
            if (!this.m_isConnected)
            {
                return;
            }
            this.m_isConnected = false;
            Module1.CloseChainManager(*(PIXL_UChainManager**)((nint)this.m_pSessionData + 12));
            Module1.CloseSessionSub(*(PIXL_USessionSub**)this.m_pSessionData);
            Module1.delete(this.m_pSessionData);
            this.m_pSessionData = null;
        }

        private unsafe void ReleaseResources()
        {
            this.Close();
            if (this.m_pSessionHandler != null)
            {
                Module1.ReleaseSessionHandle(this.m_pSessionHandler, 1u);
                this.m_pSessionHandler = null;
            }
        }
    }
}
