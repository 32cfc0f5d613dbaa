using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent an option item.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("FC33F61E-D064-441A-9953-2F8C311D88C3")]

    public interface IOptionItem
    {
        /// <summary>
        /// Gets the symbol of this option.
        /// </summary>
        string Symbol { get; }

        /// <summary>
        /// Gets the title for the instrument. The title is a concatenation of several
        /// fields of the instruments Option Record from the QSM file.And it identifies
        /// the option instrument with its strike price, expiration date, and option-type
        /// such as put/call and month/week.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the instrument Option's Expiration date.
        /// </summary>
        DateTime ExpirationDate { get; }

        /// <summary>
        /// Gets the strike price of this option.
        /// </summary>
        double StrikePrice { get; }

        /// <summary>
        /// Gets the option type of this option - indicating it is either a put or a call.
        /// </summary>
        OptionType OptionType { get; }

        /// <summary>
        /// Gets the option periodicity for this option - which indicates it's a Month based
        /// or a Week based option.
        /// </summary>
        OptionPeriodicity Periodicity { get; }

    }
}
