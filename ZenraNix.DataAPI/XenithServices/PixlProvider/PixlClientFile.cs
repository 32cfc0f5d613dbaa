using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    /// <summary>
    /// The PIXL client that serves the subscriptions from files in place of the desktop's (<see cref="ZenraNix.DataAPI.Common.Configuration.UseFileSubscription"/>),
    /// from the folder <see cref="ZenraNix.DataAPI.Common.Configuration.FileSubscriptionFolder"/>:
    /// quotes.csv (symbol,field,value: the fields of each record; a number is a double, an ISO date/time a date, empty is N/A),
    /// chains.csv (chain,position,symbol) and qos.csv (symbol,delay: seconds, 0 = real time); lines starting with # are comments.
    /// Like the native client it raises every event on its own thread. When a file of the folder changes, it reads the files again and
    /// sends each open subscription what changed: a quote the changed fields, a chain its added, changed and removed items, a QoS the
    /// new delay; an item gone from the files is closed. A file is best replaced whole (written beside, then moved over).
    /// </summary>
    internal class PixlClientFile : IPixlClient
    {
        private const string ITEM_NOT_AVAILABLE = "The requested Item is not available.";
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(PixlClientFile));
        private static readonly object _instanceLock = new object();
        private static PixlClientFile _instance;
        private readonly List<FileSubscription> _subscriptions = new List<FileSubscription>();
        private Dictionary<string, Dictionary<string, string>> _quotes = new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<string, SortedDictionary<int, string>> _chains = new Dictionary<string, SortedDictionary<int, string>>();
        private Dictionary<string, int> _qos = new Dictionary<string, int>();
        private string _folder;
        private FileSystemWatcher _watcher;
        private ThreadQueue _thread;
        private int _lastId;

        /// <summary>
        /// Gets the initialized client.
        /// </summary>
        public static PixlClientFile Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        var client = new PixlClientFile();
                        client.Initialize();
                        _instance = client;
                    }
                    return _instance;
                }
            }
        }

        public void Initialize()
        {
            _folder = ZenraNix.DataAPI.Common.Configuration.FileSubscriptionFolder();
            _watcher = new FileSystemWatcher(_folder);
            _thread = new ThreadQueue("PIXL file client");
            _thread.ExceptionOccurred += (sender, e) => _logger.Error("Error serving PIXL from the files of " + _folder, e.Exception);
            _thread.QueueChore(Load);
            FileSystemEventHandler changed = (sender, e) => _thread.QueueChore(Load);
            _watcher.Changed += changed;
            _watcher.Created += changed;
            _watcher.Deleted += changed;
            _watcher.Renamed += (sender, e) => _thread.QueueChore(Load);
            _watcher.EnableRaisingEvents = true;
        }

        public void Terminate()
        {
            _watcher.Dispose();
            _thread.Dispose();
        }

        public ISession CreateSession(string sessionName, string sessionType)
        {
            return new FileSession(this, sessionName, sessionType);
        }

        private int NextId()
        {
            return Interlocked.Increment(ref _lastId);
        }

        /// <summary>
        /// Reads the files, then sends the open subscriptions what changed (on the thread of the client).
        /// </summary>
        private void Load()
        {
            var quotes = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            foreach (string[] row in Read("quotes.csv", 3))
            {
                if (!quotes.ContainsKey(row[0]))
                {
                    quotes[row[0]] = new Dictionary<string, string>();
                }
                quotes[row[0]][row[1]] = row[2];
            }
            var chains = new Dictionary<string, SortedDictionary<int, string>>(StringComparer.OrdinalIgnoreCase);
            foreach (string[] row in Read("chains.csv", 3))
            {
                if (!chains.ContainsKey(row[0]))
                {
                    chains[row[0]] = new SortedDictionary<int, string>();
                }
                chains[row[0]][int.Parse(row[1], CultureInfo.InvariantCulture)] = row[2];
            }
            _qos = Read("qos.csv", 2).ToDictionary(row => row[0], row => int.Parse(row[1], CultureInfo.InvariantCulture), StringComparer.OrdinalIgnoreCase);
            _quotes = quotes;
            _chains = chains;
            foreach (FileSubscription subscription in _subscriptions.ToList())
            {
                subscription.Refresh(false);
            }
        }

        /// <summary>
        /// The rows of a file after its header, each cut into its columns (the last one keeps any comma); none when the file is absent.
        /// </summary>
        private List<string[]> Read(string file, int columns)
        {
            string path = Path.Combine(_folder, file);
            if (!File.Exists(path))
            {
                return new List<string[]>();
            }
            return File.ReadAllLines(path)
                .Where(line => line.Trim().Length > 0 && !line.StartsWith("#"))
                .Skip(1)
                .Select(line => line.Split(new[] { ',' }, columns).Select(cell => cell.Trim()).ToArray())
                .ToList();
        }

        private static IQuoteItem CreateQuoteItem(string field, string value)
        {
            double number;
            DateTime date;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return new QuoteItemDouble(field, number);
            }
            if (DateTime.TryParseExact(value, new[] { "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK" }, CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date))
            {
                return new QuoteItemDateTime(field, date);
            }
            // an empty value is the N/A string
            return new QuoteItemString(field, value);
        }

        private static void Raise<T>(object sender, EventHandler<T> handler, T e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private sealed class FileSession : ISession
        {
            private readonly PixlClientFile _client;

            public FileSession(PixlClientFile client, string name, string type)
            {
                _client = client;
                Name = name;
                Type = type;
                Id = client.NextId();
            }

            public string Name { get; private set; }

            public string Type { get; private set; }

            public int Id { get; private set; }

            public event EventHandler<ServiceInfoEventArgs> ServiceInfo;

            public event EventHandler<SessionInfoEventArgs> SessionInfo;

            public void Connect()
            {
                _client._thread.QueueChore(() =>
                {
                    Raise(this, SessionInfo, new SessionInfoEventArgs(Name, "Up"));
                    Raise(this, ServiceInfo, new ServiceInfoEventArgs(Constants.SERVICE_NAME, ServiceState.Up));
                });
            }

            public void Close()
            {
                _client._thread.QueueChore(() =>
                {
                    foreach (FileSubscription subscription in _client._subscriptions.Where(s => s.Session == this).ToList())
                    {
                        subscription.Unsubscribe();
                    }
                });
            }

            public ISubscription CreateSubscription()
            {
                return new FileQuoteSubscription(_client, this);
            }

            public PIXL.IChainSubscription CreateChainSubscription()
            {
                return new FileChainSubscription(_client, this);
            }

            public PIXL.IQoSSubscription CreateQoSSubscription()
            {
                return new FileQoSSubscription(_client, this);
            }
        }

        /// <summary>
        /// A subscription to an item of the files: it sends the item's image, then what changes, while it is subscribed and not paused.
        /// </summary>
        private abstract class FileSubscription
        {
            protected readonly PixlClientFile Client;
            private volatile bool _isSubscribed;
            private volatile bool _isPaused;

            protected FileSubscription(PixlClientFile client, ISession session)
            {
                Client = client;
                Session = session;
                Id = client.NextId();
            }

            public ISession Session { get; private set; }

            public int Id { get; private set; }

            public bool IsSubscribed
            {
                get { return _isSubscribed; }
            }

            protected string Symbol { get; private set; }

            public event EventHandler<SubscriptionStatusEventArgs> SubscriptionStatus;

            public void Unsubscribe()
            {
                _isSubscribed = false;
                Client._thread.QueueChore(() => Client._subscriptions.Remove(this));
            }

            public void Pause()
            {
                _isPaused = true;
            }

            public void Resume()
            {
                _isPaused = false;
                Client._thread.QueueChore(() => Refresh(true));
            }

            protected void Open(string symbol)
            {
                Symbol = symbol;
                _isSubscribed = true;
                Client._thread.QueueChore(() =>
                {
                    Client._subscriptions.Add(this);
                    Refresh(true);
                });
            }

            /// <summary>
            /// Sends the image, or what changed since the last send; closes the subscription when the item is not (or no longer) in the files.
            /// </summary>
            internal void Refresh(bool image)
            {
                if (!_isSubscribed || _isPaused)
                {
                    return;
                }
                if (!IsInFiles)
                {
                    _isSubscribed = false;
                    Client._subscriptions.Remove(this);
                    OnClosed(image);
                    return;
                }
                if (image)
                {
                    RaiseStatus(PIXL.SubscriptionStatus.Ok, SubscriptionStatusInfo.None, "OK");
                }
                Send(image);
            }

            protected abstract bool IsInFiles { get; }

            /// <summary>
            /// Sends the image or what changed.
            /// </summary>
            protected abstract void Send(bool image);

            /// <summary>
            /// Reports the item closed: unknown (at its image) or gone from the files.
            /// </summary>
            protected virtual void OnClosed(bool isUnknown)
            {
                if (isUnknown)
                {
                    RaiseStatus(PIXL.SubscriptionStatus.Closed, SubscriptionStatusInfo.BadName, ITEM_NOT_AVAILABLE + " " + Symbol);
                }
                else
                {
                    RaiseStatus(PIXL.SubscriptionStatus.Closed, SubscriptionStatusInfo.None, "The stream of " + Symbol + " is closed.");
                }
            }

            protected void RaiseStatus(SubscriptionStatus status, SubscriptionStatusInfo statusInfo, string text)
            {
                Raise(this, SubscriptionStatus, new SubscriptionStatusEventArgs(Id, status, statusInfo, text));
            }
        }

        private sealed class FileQuoteSubscription : FileSubscription, ISubscription
        {
            private Dictionary<string, string> _sent = new Dictionary<string, string>();

            public FileQuoteSubscription(PixlClientFile client, ISession session)
                : base(client, session)
            {
            }

            public event EventHandler<SubscriptionDataEventArgs> SubscriptionData;

            public void Subscribe(SubscriptionRequest request)
            {
                Open(request.Symbol);
            }

            protected override bool IsInFiles
            {
                get { return Client._quotes.ContainsKey(Symbol); }
            }

            protected override void Send(bool image)
            {
                Dictionary<string, string> record = Client._quotes[Symbol];
                var quote = new QuoteItemDictionary();
                foreach (KeyValuePair<string, string> field in record)
                {
                    string sent;
                    if (image || !_sent.TryGetValue(field.Key, out sent) || sent != field.Value)
                    {
                        quote[field.Key] = CreateQuoteItem(field.Key, field.Value);
                    }
                }
                _sent = record;
                if (image || quote.Count > 0)
                {
                    Raise(this, SubscriptionData, new SubscriptionDataEventArgs(Id, image, quote));
                }
            }
        }

        private sealed class FileChainSubscription : FileSubscription, PIXL.IChainSubscription
        {
            private SortedDictionary<int, string> _sent = new SortedDictionary<int, string>();

            public FileChainSubscription(PixlClientFile client, ISession session)
                : base(client, session)
            {
            }

            public event EventHandler<ChainErrorEventArgs> SubscriptionError;

            public event EventHandler ChainComplete;

            public event EventHandler<ChainItemEventArgs> ChainItemUpdated;

            public void Subscribe(string service, IChainRequest request)
            {
                Open(request.Symbol);
            }

            protected override bool IsInFiles
            {
                get { return Client._chains.ContainsKey(Symbol); }
            }

            protected override void Send(bool image)
            {
                SortedDictionary<int, string> chain = Client._chains[Symbol];
                var sent = image ? new SortedDictionary<int, string>() : _sent;
                foreach (KeyValuePair<int, string> item in chain)
                {
                    string symbol;
                    if (!sent.TryGetValue(item.Key, out symbol) || symbol != item.Value)
                    {
                        Raise(this, ChainItemUpdated, new ChainItemEventArgs(symbol == null ? ChainUpdateType.Add : ChainUpdateType.Update, new ChainItem(item.Value, item.Key)));
                    }
                }
                foreach (int position in sent.Keys.Where(position => !chain.ContainsKey(position)))
                {
                    Raise(this, ChainItemUpdated, new ChainItemEventArgs(ChainUpdateType.Remove, new ChainItem(string.Empty, position)));
                }
                _sent = chain;
                if (image && ChainComplete != null)
                {
                    ChainComplete(this, EventArgs.Empty);
                }
            }

            protected override void OnClosed(bool isUnknown)
            {
                if (isUnknown)
                {
                    Raise(this, SubscriptionError, new ChainErrorEventArgs(ITEM_NOT_AVAILABLE, ChainError.BadName));
                }
                base.OnClosed(isUnknown);
            }
        }

        private sealed class FileQoSSubscription : FileSubscription, PIXL.IQoSSubscription
        {
            private int? _sent;

            public FileQoSSubscription(PixlClientFile client, ISession session)
                : base(client, session)
            {
            }

            public event EventHandler<QoSDataEventArgs> SubscriptionData;

            public void Subscribe(QoSRequest request)
            {
                Open(request.Symbol);
            }

            protected override bool IsInFiles
            {
                get { return Client._qos.ContainsKey(Symbol); }
            }

            protected override void Send(bool image)
            {
                int delay = Client._qos[Symbol];
                if (image || _sent != delay)
                {
                    Raise(this, SubscriptionData, new QoSDataEventArgs(Id, new QoS(Symbol, delay)));
                }
                _sent = delay;
            }
        }
    }
}
