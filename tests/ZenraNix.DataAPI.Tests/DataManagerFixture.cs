using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Stubs.Desktop;
using Stubs.Search;
using Xunit;
using Service = ZenraNix.DataAPI.SubscriptionService.SubscriptionService;

namespace ZenraNix.DataAPI.Tests
{
    /// <summary>
    /// The tests that need the desktop: they run one after the other, over one connected TimeSeriesDataManager.
    /// </summary>
    [CollectionDefinition("Desktop")]
    public class DesktopCollection : ICollectionFixture<DataManagerFixture>
    {
    }

    /// <summary>
    /// The desktop and search service stand-ins, and a TimeSeriesDataManager connected over them as a client connects it
    /// (Ready): the library's own providers, created by its start. Tests that connect otherwise connect it back.
    /// </summary>
    public sealed class DataManagerFixture : IDisposable
    {
        internal const int ChunkSize = 10;
        internal const int SnapshotTimeout = 3000;

        private readonly SearchStandIn _search = new SearchStandIn();
        private DesktopStandIn _desktop;
        private DataManagerStateChangedEventHandler _stateHandler;
        internal readonly TimeSeriesDataManager Manager = new TimeSeriesDataManager();

        public DataManagerFixture()
        {
            _search.Start();
            Restore();
        }

        internal static DataAPIConfiguration Configuration()
        {
            return new DataAPIConfiguration
            {
                ApplicationId = "ZenraNix.DataAPI.Tests",
                ChunkSize = ChunkSize,
                SnapshotTimeout = SnapshotTimeout,
                LegacyConfiguration = new LegacyConfiguration { Host = "localhost", Tcp = "tcp", Port = 0, PrivateKey = "key", Version = "1", TimeOut = 1000, NetworkConnectivityCheckInterval = 1000, SessionKeepAliveInterval = 1000 }
            };
        }

        // A caller without a SynchronizationContext (not xunit's, whose few threads a blocked Get... would hold): events come on the pool.
        internal ISnapshotService Snapshots
        {
            get
            {
                SynchronizationContext.SetSynchronizationContext(null);
                return Manager.SnapshotService;
            }
        }

        internal Service Subscriptions
        {
            get
            {
                SynchronizationContext.SetSynchronizationContext(null);
                return (Service)Manager.SubscriptionService;
            }
        }

        /// <summary>
        /// Closes the manager, starts the desktop on a settings file (null: stubs/data/desktop.settings) and connects again
        /// (on the given SynchronizationContext; default: none, not xunit's, which would wait for the connection's events to end):
        /// the states the manager reaches.
        /// </summary>
        internal BlockingCollection<IDataManagerStateChangedArgs> Reconnect(string settingsPath, IDataAPIConfiguration configuration, SynchronizationContext context = null)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Manager.Close();
            if (_desktop != null)
            {
                _desktop.Stop();
            }
            _desktop = new DesktopStandIn(settingsPath);
            _desktop.Start();
            var states = new BlockingCollection<IDataManagerStateChangedArgs>();
            Manager.StateChanged -= _stateHandler;
            _stateHandler = (sender, e) => states.Add(e);
            Manager.StateChanged += _stateHandler;
            Manager.Connect(configuration);
            return states;
        }

        /// <summary>
        /// Connects back as the fixture connects.
        /// </summary>
        internal void Restore()
        {
            Assert.Equal(DataManagerState.Ready, Take(Reconnect(null, Configuration()), DataManagerState.Ready).State);
        }

        /// <summary>
        /// The first state reached among those given (Ready or Error by default).
        /// </summary>
        internal static IDataManagerStateChangedArgs Take(BlockingCollection<IDataManagerStateChangedArgs> states, params DataManagerState[] wanted)
        {
            wanted = wanted.Length > 0 ? wanted : new[] { DataManagerState.Ready, DataManagerState.Error };
            for (IDataManagerStateChangedArgs e; states.TryTake(out e, 10000);)
            {
                if (Array.IndexOf(wanted, e.State) >= 0)
                {
                    return e;
                }
            }
            throw new TimeoutException("no " + string.Join("/", wanted));
        }

        /// <summary>
        /// The path of a copy of stubs/data/desktop.settings, edited.
        /// </summary>
        internal static string EditedSettings(Func<string, string> edit)
        {
            string path = Path.Combine(Path.GetTempPath(), "desktop-" + Guid.NewGuid().ToString("N") + ".settings");
            File.WriteAllText(path, edit(File.ReadAllText(Path.Combine(SearchStandIn.FindFolder(), "desktop.settings"))));
            return path;
        }

        public void Dispose()
        {
            Manager.Close();
            _desktop.Stop();
            _search.Stop();
        }
    }
}
