using System.Collections.Concurrent;

namespace ZenraNix.DataAPI
{
	/// <summary>
	/// The process-wide store of data kept between requests; started on connect, emptied on close.
	/// </summary>
	internal class DataCacheSingleton
	{
		private static DataCacheSingleton _instance;
		private static readonly object _instanceLock = new object();

		private ConcurrentDictionary<string, object> _items;

		public static DataCacheSingleton Instance
		{
			get
			{
				return _instance;
			}
		}

		public static bool IsInstanceSet
		{
			get
			{
				return _instance != null;
			}
		}

		public static void EnsureInstanceSet()
		{
			lock (_instanceLock)
			{
				if (_instance == null)
				{
					_instance = new DataCacheSingleton();
				}
			}
		}

		public void Start()
		{
			if (_items == null)
			{
				_items = new ConcurrentDictionary<string, object>();
			}
		}

		public void Terminate()
		{
			var items = _items;
			_items = null;
			if (items != null)
			{
				items.Clear();
			}
		}
	}
}
