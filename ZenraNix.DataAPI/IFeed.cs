using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Provides information related to a feed.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("2A3AA4A9-2726-4928-8B6F-1F176F0E6009")]
    public interface IFeed
    {
        /// <summary>
        /// Gets the feed name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets a value indicating whether this feed is available.
        /// </summary>
        /// <value><c>true</c> if this feed is available; otherwise, <c>false</c>.</value>
        bool IsAvailable { get; }
    }
}
