/*
 * Read-only collection of views for COM and data-contract use; KnownType lets the serializer
 * handle View items typed as IView.
 */
namespace ZenraNix.DataAPI
{
    using System;
    using System.Runtime.Serialization;
    using System.Runtime.InteropServices;
    using ZenraNix.DataAPI;

    /// <summary>
    /// Defines a collection of <see cref="View">views</see>.
    /// </summary>
    [ComVisible(true)]
    [DataContract]
    [KnownType(typeof(View))]
    [Guid("2F352DA1-FCE8-4516-8F36-FCE4CC63AE64")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.ViewCollection")]
    public class ViewCollection :
        ReadOnlyCollection<IView>,
        IViewCollection
    {
        /// <summary>
        /// Hands the array to the ReadOnlyCollection base; being internal, it is built only inside
        /// this library.
        /// </summary>
        internal ViewCollection(IView[] items)
            : base(items)
        {
        }
    }
}
