using System;

namespace ZenraNix.DataAPI.Common
{
    /// <summary>
    /// Holds one lazily created instance of <typeparamref name="T"/>.
    /// </summary>
    internal static class Singleton<T> where T : new()
    {
        private static readonly Lazy<T> _current = new Lazy<T>(() => new T());

        public static Lazy<T> Current
        {
            get { return _current; }
        }
    }
}
