using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using ZenraNix.DataAPI;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Defines a collection of units.
    /// </summary>
    [ComVisible(true)]
    [DataContract]
    [KnownType(typeof(Unit))]
    [Guid("39FCEE80-F4E4-4047-89F8-28B2E9490475")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.UnitCollection")]
    public class UnitCollection :
        ReadOnlyCollection<IUnit>,
        IUnitCollection
    {
        /// <summary>
        /// Initializes an instance of the <see cref="UnitCollection"/> class.
        /// </summary>
        /// <param name="items">The collection of <see cref="IUnit">units</see>.</param>
        public UnitCollection(IUnit[] items)
            : base(items)
        {
        }
    }
}
