using System.Linq;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// A delegate type for handling unit data load events.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">A IUnitDataLoadEventArgs that contains the event data.</param>
    /// <remarks>
    /// This delegate is used by the <see cref="IUnitSubscription"/> to provide the method signature
    /// that an subscription handler implements in order to receive notifications that data is available for
    /// units.  The event subscriber retrieves unit data from the <see cref="IUnitDataLoadEventArgs.Unit"/> property.
    /// </remarks>
    internal delegate void UnitDataLoadEventHandler(object sender, IUnitDataLoadEventArgs e);
}
