using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.Logging;
using Service = ZenraNix.DataAPI.SubscriptionService.SubscriptionService;

namespace ZenraNix.DataAPI.Tests
{
    /// <summary>
    /// SubscriptionService → Throttle → AsyncOperation → Logger → translate layer → provider, for all 12 kinds.
    /// </summary>
    public class SubscriptionChainTests
    {
        private static readonly string[] AllKinds = { "TimeSeries", "Instrument", "Feed", "Quote", "Chain", "Currency", "Unit", "TimeZone", "Exchange", "OptionList", "OptionExpiryDate", "QoS" };

        public static IEnumerable<object[]> Kinds => AllKinds.Select(kind => new object[] { kind });

        [Theory]
        [MemberData(nameof(Kinds))]
        public void EveryKind_GetsDataAndStatesThroughAllDecorators_OnTheCallersContext(string kind)
        {
            var provider = new FakeProvider();
            var service = Connect(provider);
            var seen = new ConcurrentQueue<(string Text, object Sender, object Args, bool OnContext)>();
            using (var context = new SingleThreadContext())
            {
                Subscription subscription = null;
                object transaction = null;
                context.Run(() =>
                {
                    LoggerContext.ClearContext();
                    LoggerContext.CreateContext();
                    transaction = LoggerContext.GetContext();
                    subscription = new Subscription(service, kind);
                    subscription.On("DataLoaded", (sender, e) => seen.Enqueue(("DataLoaded", sender, e, context.IsCurrent)));
                    subscription.On("StateChanged", (sender, e) => seen.Enqueue(("StateChanged " + ((ISubscriptionStateChangedEventArgs)e).State, sender, e, context.IsCurrent)));
                    subscription.Subscribe();
                });
                Assert.True(SpinWait.SpinUntil(() => seen.Count >= 3, 5000), "events: " + string.Join(", ", seen.Select(s => s.Text)));

                context.Run(() => subscription.Close());
                Assert.True(SpinWait.SpinUntil(() => seen.Count >= 4, 5000), "events: " + string.Join(", ", seen.Select(s => s.Text)));

                FakeSubscription made = Assert.Single(provider.Made);
                Assert.Equal(new[] { "StateChanged Requesting", "DataLoaded", "StateChanged Connected", "StateChanged Closed" }, seen.Select(s => s.Text));
                Assert.Same(made.Args, seen.ElementAt(1).Args);
                Assert.All(seen, s => Assert.Same(subscription.Outer, s.Sender));
                Assert.All(seen, s => Assert.True(s.OnContext, s.Text + " was raised off the caller's context"));
                Assert.True(made.Closed, "Close did not reach the provider's subscription");
                context.ThrowErrors();
                Assert.Contains(kind + "SubscriptionLogger [" + transaction + "] - Begin Subscribe", ReadLog());
            }
        }

        [Fact]
        public void Throttle_Holds45OutstandingAndReleasesTheNextWhenOneCompletesOrCloses()
        {
            var provider = new FakeProvider { Hold = true };
            var service = Connect(provider);
            var pending = new ConcurrentQueue<int>();
            using (var context = new SingleThreadContext())
            {
                var subscriptions = new List<Subscription>();
                context.Run(() =>
                {
                    for (int i = 0; i < 48; i++)
                    {
                        int n = i;
                        var subscription = new Subscription(service, AllKinds[i % AllKinds.Length]);
                        subscription.On("StateChanged", (sender, e) => { if (((ISubscriptionStateChangedEventArgs)e).State == SubscriptionState.Pending) pending.Enqueue(n); });
                        subscription.Subscribe();
                        subscriptions.Add(subscription);
                    }
                });
                Assert.Equal(45, provider.Made.Count);
                Assert.Equal(new[] { 45, 46, 47 }, pending);

                provider.Made.First().Complete();                   // one completes: the 46th request goes out
                Assert.True(SpinWait.SpinUntil(() => provider.Made.Count == 46, 5000));
                Assert.Equal(subscriptions[45].Kind, provider.Made.Last().Kind);

                context.Run(() => subscriptions[1].Close());        // one closes: the 47th request goes out
                Assert.True(SpinWait.SpinUntil(() => provider.Made.Count == 47, 5000));
                Assert.Equal(subscriptions[46].Kind, provider.Made.Last().Kind);
                Assert.True(provider.Made.ElementAt(1).Closed);

                context.Run(() => { });
                Assert.Equal(47, provider.Made.Count);
                context.ThrowErrors();
            }
        }

        private static Service Connect(FakeProvider provider)
        {
            var service = new Service();
            service.SetTimeSeriesDataProvider(provider);
            service.SetRealtimeDataProvider(provider);
            service.SetSearchProvider(provider);
            service.SetTimeSeriesDataManagerState(DataManagerState.Connected);
            service.SetRealtimeDataManagerState(DataManagerState.Connected);
            service.SetSearchDataManagerState(DataManagerState.Connected);
            return service;
        }

        private static string ReadLog()
        {
            string log = Path.Combine(Path.GetDirectoryName(typeof(LoggerFactory).Assembly.Location), "Logs", "DataAPILog.log");
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// A subscription made through SubscriptionService.Create{kind}Subscription, used through its I{kind}Subscription interface.
        /// </summary>
        private class Subscription
        {
            private readonly Type _interface;

            public Subscription(Service service, string kind)
            {
                MethodInfo create = typeof(Service).GetMethod("Create" + kind + "Subscription");
                _interface = create.ReturnType;
                Outer = create.Invoke(service, null);
                Kind = typeof(IRealTimeProvider).Assembly.GetType("ZenraNix.DataAPI.DataProvider.I" + kind + "SubscriptionDataProvider", true);
            }

            public object Outer { get; }

            public Type Kind { get; }

            public void Subscribe() => Call("Subscribe");

            public void Close() => Call("Close");

            public void On(string name, Action<object, object> handler)
            {
                EventInfo e = _interface.GetEvent(name);
                e.AddEventHandler(Outer, Delegate.CreateDelegate(e.EventHandlerType, handler, typeof(Action<object, object>).GetMethod("Invoke")));
            }

            private void Call(string name)
            {
                MethodInfo method = _interface.GetMethod(name);
                try
                {
                    method.Invoke(Outer, new object[method.GetParameters().Length]);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        /// <summary>
        /// Time-series, real-time and search provider at once; every subscription it makes is a <see cref="FakeSubscription"/>.
        /// </summary>
        internal class FakeProvider : ITimeSeriesDataProvider, IRealTimeProvider, ISearchProvider
        {
            public readonly ConcurrentQueue<FakeSubscription> Made = new ConcurrentQueue<FakeSubscription>();

            /// <summary>Leave subscriptions requested until the test completes or closes them.</summary>
            public bool Hold;

            public DataManagerState State => DataManagerState.Connected;
            public IDataAccessException Exception => null;
            public event DataManagerStateChangedEventHandler StateChanged { add { } remove { } }
            public void Connect() { }
            public void Close() { }

            public ITimeSeriesSubscriptionDataProvider CreateTimeSeriesSubscription() => Make<ITimeSeriesSubscriptionDataProvider>();
            public IInstrumentSubscriptionDataProvider CreateInstrumentSubscription() => Make<IInstrumentSubscriptionDataProvider>();
            public IFeedSubscriptionDataProvider CreateFeedSubscription() => Make<IFeedSubscriptionDataProvider>();
            public IUnitSubscriptionDataProvider CreateUnitSubscription() => Make<IUnitSubscriptionDataProvider>();
            public ICurrencySubscriptionDataProvider CreateCurrencySubscription() => Make<ICurrencySubscriptionDataProvider>();
            public ITimeZoneSubscriptionDataProvider CreateTimeZoneSubscription() => Make<ITimeZoneSubscriptionDataProvider>();
            public IExchangeSubscriptionDataProvider CreateExchangeSubscription() => Make<IExchangeSubscriptionDataProvider>();
            public IQuoteSubscriptionDataProvider CreateQuoteSubscription() => Make<IQuoteSubscriptionDataProvider>();
            public IChainSubscriptionDataProvider CreateChainSubscription() => Make<IChainSubscriptionDataProvider>();
            public IQoSSubscriptionDataProvider CreateQoSSubscription() => Make<IQoSSubscriptionDataProvider>();
            public IOptionListSubscriptionDataProvider CreateOptionListSubscription() => Make<IOptionListSubscriptionDataProvider>();
            public IOptionExpiryDateSubscriptionDataProvider CreateOptionExpiryDateSubscription() => Make<IOptionExpiryDateSubscriptionDataProvider>();

            private T Make<T>()
            {
                var subscription = (FakeSubscription)(object)DispatchProxy.Create<T, FakeSubscription>();
                subscription.Provider = this;
                subscription.Kind = typeof(T);
                return (T)(object)subscription;
            }
        }

        /// <summary>
        /// Any I{kind}SubscriptionDataProvider. Subscribe reports Requesting, then (unless held) loads data and reports
        /// Connected from a provider thread, as the TSI/PIXL providers do; Close reports Closed.
        /// </summary>
        internal class FakeSubscription : DispatchProxy
        {
            internal FakeProvider Provider;
            internal Type Kind;
            internal object Args;
            internal volatile bool Closed;
            private object _callback;
            private object _request;
            private SubscriptionState _state = SubscriptionState.Initial;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    case "SetCallback":
                        _callback = args[0];
                        return null;
                    case "get_Request":
                        return _request;
                    case "get_State":
                        return _state;
                    case "Subscribe":
                        _request = args[0];
                        Args = DispatchProxy.Create(ArgsType, typeof(FakeArgs));
                        Provider.Made.Enqueue(this);
                        Raise("OnSubscriptionStateChanged", new SubscriptionStateChangedEventArgs(_state = SubscriptionState.Requesting));
                        if (!Provider.Hold)
                        {
                            Task.Run(Complete);
                        }
                        return null;
                    case "Close":
                        Closed = true;
                        Raise("OnSubscriptionStateChanged", new SubscriptionStateChangedEventArgs(_state = SubscriptionState.Closed));
                        return null;
                }
                throw new MissingMethodException(method.Name);
            }

            internal void Complete()
            {
                Raise("OnDataLoad", Args);
                Raise("OnSubscriptionStateChanged", new SubscriptionStateChangedEventArgs(_state = SubscriptionState.Connected));
            }

            private Type ArgsType => Kind.GetInterfaces().Single(i => i.IsGenericType).GetGenericArguments()[1];

            private void Raise(string name, object e)
            {
                typeof(ISubscriptionCallback<>).MakeGenericType(ArgsType).GetMethod(name).Invoke(_callback, new[] { e });
            }
        }

        /// <summary>
        /// Any I{kind}DataLoadEventArgs; the test only follows the instance through the chain.
        /// </summary>
        internal class FakeArgs : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args)
            {
                return method.ReturnType.IsValueType ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }

        /// <summary>
        /// A caller's SynchronizationContext: one thread runs everything posted to it.
        /// </summary>
        internal sealed class SingleThreadContext : SynchronizationContext, IDisposable
        {
            private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
            private readonly ConcurrentQueue<Exception> _errors = new ConcurrentQueue<Exception>();
            private readonly Thread _thread;

            public SingleThreadContext()
            {
                _thread = new Thread(() =>
                {
                    SetSynchronizationContext(this);
                    foreach (Action action in _queue.GetConsumingEnumerable())
                    {
                        try { action(); } catch (Exception e) { _errors.Enqueue(e); }
                    }
                }) { IsBackground = true };
                _thread.Start();
            }

            public bool IsCurrent => Thread.CurrentThread == _thread && Current == this;

            public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

            /// <summary>Runs the action on the context's thread and waits for it.</summary>
            public void Run(Action action)
            {
                using (var done = new ManualResetEventSlim())
                {
                    Exception error = null;
                    _queue.Add(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                    Assert.True(done.Wait(5000), "the context's thread is stuck");
                    if (error != null)
                    {
                        ExceptionDispatchInfo.Capture(error).Throw();
                    }
                }
            }

            public void ThrowErrors()
            {
                Assert.Empty(_errors);
            }

            public void Dispose() => _queue.CompleteAdding();
        }
    }
}
