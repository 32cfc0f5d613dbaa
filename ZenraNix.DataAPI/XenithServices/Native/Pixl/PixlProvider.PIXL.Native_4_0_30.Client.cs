namespace ZenraNix.DataAPI.XenithServices.Native.Pixl
{
    using System;
    using msclr.interop;
    using ns0 = global::ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

    // The wrappers' other half: what they ask of the native PIXL client (stubs/PIXL stands in for it here).

    public partial class PixlClient
    {
        // Fields
        private static readonly Lazy<PixlClient> s_instance = new Lazy<PixlClient>(CreateInstance);
        private unsafe PIXL_HookUp* m_pHookUp;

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

    internal partial class Session
    {
        // Methods
        internal Session(string sessionName, string sessionType)
            : base()
        {
            this.m_pName = sessionName;
            this.m_pType = sessionType;
            this.m_isConnected = false;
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

    internal partial class Subscription
    {
        // Methods
        public virtual unsafe void Subscribe(ns0.SubscriptionRequest request)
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
                SubscriptionHandler* num1 = this.m_pSubscriptionHandler;
                Module1.DestroySubscriptionHandler(num1);
                Module1.delete(num1);
            }
            this.m_pSubscriptionHandler = null;
            if (this.m_pSubscribeHandle != null)
            {
                PIXL_SubscribeHandle* num2 = this.m_pSubscribeHandle;
                Module1.DestroySubscribeHandle(num2);
                Module1.delete(num2);
            }
            this.m_pSubscribeHandle = null;
            this.m_pSessionSub = null;
        }
    }

    internal partial class QoSSubscription
    {
        // Methods
        public virtual unsafe void Subscribe(QoSRequest request)
        {
            Module1.SubscribeItem(this.m_pSessionSub, this.m_pSubscribeHandle, global::ZenraNix.DataAPI.XenithServices.PixlProvider.Constants.SERVICE_NAME, request.Symbol,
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

    public partial class ChainSubscription
    {
        // Methods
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
