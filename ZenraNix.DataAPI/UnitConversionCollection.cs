/*
 * Read-only collection of unit conversions for COM and data-contract use; KnownType lets the
 * serializer handle UnitConversion items typed as IUnitConversion.
 */
using System;
using System.Runtime.Serialization;
using ZenraNix.DataAPI;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Defines a collection of unit conversions.
    /// </summary>
    [ComVisible(true)]
    [DataContract]
    [KnownType(typeof(UnitConversion))]
    [Guid("14BB0E6C-60AC-4076-AC87-FC1447CC488C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.UnitConversionCollection")]
    public class UnitConversionCollection : ReadOnlyCollection<IUnitConversion>, IUnitConversionCollection
    {
        /// <summary>
        /// Hands the array to the ReadOnlyCollection base; being internal, it is built only inside
        /// this library.
        /// </summary>
        internal UnitConversionCollection(IUnitConversion[] unitConversions)
            : base(unitConversions)
        {
        }
    }
}
