/*
 * Combines two instrument subscriptions, one for the asset and one for its view list, into a
 * single provider that reports one merged result. Each child gets a private handler that forwards
 * the child's callbacks here with that child as the sender. OnDataLoad, OnSubscriptionStateChanged
 * and OnDataStatusChanged record the latest value per child and compute a combined one. Subscribe
 * and Close pass through to both children, asset first. Combined data, state and status go to the
 * one callback set through SetCallback, and state and status are forwarded only when the combined
 * value changes.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using System;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class InstrumentSubscriptionTSI : IInstrumentSubscriptionDataProvider, IInstrumentSubscriptionCallbackWithSender
    {
        /// <summary>
        /// Adapter registered as a child's callback. It adds the child as the sender, because the
        /// child's callback interface carries no sender.
        /// </summary>
        private class InstrumentSubscriptionEventHandler : ISubscriptionCallback<IInstrumentDataLoadEventArgs>
        {
            private IInstrumentSubscriptionDataProvider _subscriptionDataProvider;
            private IInstrumentSubscriptionCallbackWithSender _callback;

            public InstrumentSubscriptionEventHandler(IInstrumentSubscriptionDataProvider subscriptionDataProvider)
            {
                _subscriptionDataProvider = subscriptionDataProvider;
                // The handler registers itself with the child during construction, before its own
                // target is set.
                _subscriptionDataProvider.SetCallback(this);
            }

            public void OnDataLoad(IInstrumentDataLoadEventArgs e)
            {
                // Until SetCallback gives this handler a target, events from the child are
                // dropped.
                if (_callback != null)
                {
                    _callback.OnDataLoad(_subscriptionDataProvider, e);
                }
            }

            public void OnSubscriptionStateChanged(SubscriptionStateChangedEventArgs e)
            {
                if (_callback != null)
                {
                    _callback.OnSubscriptionStateChanged(_subscriptionDataProvider, e);
                }
            }

            public void OnDataStatusChanged(IDataStatusChangedEventArgs e)
            {
                if (_callback != null)
                {
                    _callback.OnDataStatusChanged(_subscriptionDataProvider, e);
                }
            }

            public void SetCallback(IInstrumentSubscriptionCallbackWithSender callback)
            {
                _callback = callback;
            }
        }

        private readonly IInstrumentSubscriptionDataProvider _assetSubscriptionTSI;
        private readonly IInstrumentSubscriptionDataProvider _viewListSubscriptionTSI;
        private ISubscriptionCallback<IInstrumentDataLoadEventArgs> _callback;
        private InstrumentSubscriptionEventHandler _assetSubscriptionHandler;
        private InstrumentSubscriptionEventHandler _viewListSubscriptionHandler;

        /// <summary>
        /// Latest data from each child. Both must be non-null before anything is sent.
        /// </summary>
        private IInstrument _assetData;
        private IInstrument _viewListData;
        /// <summary>
        /// Both children start as Initial and Live, so the combining rules have a value for a child
        /// that has not reported yet.
        /// </summary>
        private SubscriptionStateChangedEventArgs _assetSubscriptionStateArgs;
        private SubscriptionStateChangedEventArgs _viewListSubscriptionStateArgs;
        private IDataStatusChangedEventArgs _assetDataStatusArgs;
        private IDataStatusChangedEventArgs _viewListDataStatusArgs;

        public InstrumentSubscriptionTSI(
            IInstrumentSubscriptionDataProvider assetSubscriptionTSI,
            IInstrumentSubscriptionDataProvider viewListSubscriptionTSI)
        {
            _assetSubscriptionTSI = assetSubscriptionTSI;
            _viewListSubscriptionTSI = viewListSubscriptionTSI;

            this.State = SubscriptionState.Initial;
            _assetSubscriptionStateArgs = new SubscriptionStateChangedEventArgs(SubscriptionState.Initial);
            _viewListSubscriptionStateArgs = new SubscriptionStateChangedEventArgs(SubscriptionState.Initial);

            _assetDataStatusArgs = new DataStatusChangedEventArgs(DataStatus.Live);
            _viewListDataStatusArgs = new DataStatusChangedEventArgs(DataStatus.Live);
            this.DataStatus = DataStatus.Live;

            _assetSubscriptionHandler = new InstrumentSubscriptionEventHandler(_assetSubscriptionTSI);
            _assetSubscriptionHandler.SetCallback(this);

            _viewListSubscriptionHandler = new InstrumentSubscriptionEventHandler(_viewListSubscriptionTSI);
            _viewListSubscriptionHandler.SetCallback(this);
        }

        public void Subscribe(IInstrumentRequest request)
        {
            this.Request = request;
            _assetSubscriptionTSI.Subscribe(request);
            _viewListSubscriptionTSI.Subscribe(request);
        }

        public void Close()
        {
            _assetSubscriptionTSI.Close();
            _viewListSubscriptionTSI.Close();
        }

        public void SetCallback(ISubscriptionCallback<IInstrumentDataLoadEventArgs> callback)
        {
            _callback = callback;
        }

        public SubscriptionState State { get; private set; }
        public IInstrumentRequest Request { get; private set; }
        private DataStatus DataStatus { get; set; }

        public void OnDataLoad(object sender, IInstrumentDataLoadEventArgs e)
        {
            // Senders are compared by reference with the two children. A sender that matches
            // neither leaves the stored values unchanged, but the combine step below still runs.
            if (sender == _assetSubscriptionTSI)
            {
                _assetData = e.Data;
            }
            else if (sender == _viewListSubscriptionTSI)
            {
                _viewListData = e.Data;
            }

            // Nothing is sent until both children have delivered data once; after that, every new
            // load from either child sends again. The view list's views are copied onto the asset
            // instrument, which must implement IInstrumentWriter, and the asset instrument is what
            // the callback receives.
            if (_assetData != null && _viewListData != null)
            {
                (_assetData as IInstrumentWriter).SetViews(_viewListData.Views);
                if (_callback != null)
                {
                    _callback.OnDataLoad(new InstrumentDataLoadEventArgs(_assetData));
                }
            }
        }

        public void OnSubscriptionStateChanged(object sender, SubscriptionStateChangedEventArgs e)
        {
            if (sender == _assetSubscriptionTSI)
            {
                _assetSubscriptionStateArgs = e;
            }
            else if (sender == _viewListSubscriptionTSI)
            {
                _viewListSubscriptionStateArgs = e;
            }

            SubscriptionStateChangedEventArgs subscriptionStateChangedEventArgs;
            // An Error or Closed asset state takes precedence, then an Error or Closed view-list
            // state. Otherwise the lower of the two states by enum order is used, and a tie takes
            // the view list's args.
            if (_assetSubscriptionStateArgs.State == SubscriptionState.Error ||
                _assetSubscriptionStateArgs.State == SubscriptionState.Closed)
            {
                subscriptionStateChangedEventArgs = _assetSubscriptionStateArgs;
            }
            else if (_viewListSubscriptionStateArgs.State == SubscriptionState.Error ||
                _viewListSubscriptionStateArgs.State == SubscriptionState.Closed)
            {
                subscriptionStateChangedEventArgs = _viewListSubscriptionStateArgs;
            }
            else if (_assetSubscriptionStateArgs.State < _viewListSubscriptionStateArgs.State)
            {
                subscriptionStateChangedEventArgs = _assetSubscriptionStateArgs;
            }
            else
            {
                subscriptionStateChangedEventArgs = _viewListSubscriptionStateArgs;
            }

            // Only a change in the combined state is forwarded. When the second child reaches a
            // state the combined state already has, nothing is raised.
            if (State != subscriptionStateChangedEventArgs.State)
            {
                State = subscriptionStateChangedEventArgs.State;
                if (_callback != null)
                {
                    _callback.OnSubscriptionStateChanged(subscriptionStateChangedEventArgs);
                }
            }
        }

        public void OnDataStatusChanged(object sender, IDataStatusChangedEventArgs e)
        {
            if (sender == _assetSubscriptionTSI)
            {
                _assetDataStatusArgs = e;
            }
            else if (sender == _viewListSubscriptionTSI)
            {
                _viewListDataStatusArgs = e;
            }
            IDataStatusChangedEventArgs dataStatusChangedEventArgs;
            // A non-Live asset status takes precedence; otherwise the view list's status is used,
            // Live or not. For example, asset Stale with view list Live gives Stale, and asset
            // Live with view list Partial gives Partial.
            if (_assetDataStatusArgs.Status != DataStatus.Live)
            {
                dataStatusChangedEventArgs = _assetDataStatusArgs;
            }
            else
            {
                dataStatusChangedEventArgs = _viewListDataStatusArgs;
            }

            // DataStatus starts as Live, so the first Live reports from the children forward
            // nothing.
            if (this.DataStatus != dataStatusChangedEventArgs.Status)
            {
                this.DataStatus = dataStatusChangedEventArgs.Status;
                if (_callback != null)
                {
                    _callback.OnDataStatusChanged(dataStatusChangedEventArgs);
                }
            }
        }

        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(InstrumentSubscriptionTSI));
    }
}
