using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface Currency
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("AA1B8A3C-931A-4B1E-837D-A182C4B85522")]
    public interface ICurrency
    {
        /// <summary>
        /// Gets the short name.
        /// </summary>
        string ShortName { get; }

        /// <summary>
        /// Gets the symbol.
        /// </summary>
        string Symbol { get; }

        /// <summary>
        /// Gets the long name.
        /// </summary>
        string LongName { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is primary.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is primary; otherwise, <c>false</c>.
        /// </value>
        bool IsPrimary { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is quoted against base.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is quoted against base; otherwise, <c>false</c>.
        /// </value>
        bool IsQuotedAgainstBase { get; }

        /// <summary>
        /// Gets the base currency.
        /// </summary>
        /// <value>The base currency.</value>
        string BaseCurrency { get; }

        /// <summary>
        /// Gets the base relationship.
        /// </summary>
        CurrencyBaseRelationship BaseRelationship { get; }

        /// <summary>
        /// Gets the base factor.
        /// </summary>
        int BaseFactor { get; }
    }
}
