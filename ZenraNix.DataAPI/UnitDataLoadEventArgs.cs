using System.Runtime.Serialization;
using ZenraNix.DataAPI;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Implements <see cref="ZenraNix.DataAPI.IUnitDataLoadEventArgs"/> to provide
    /// information about the trading units loaded by <see cref="ZenraNix.DataAPI.ISymbolApiProvider" />.
    /// </summary>
    /// <seealso cref="ZenraNix.DataAPI.ISymbolApiProvider.LoadUnitData"/>
    [DataContract]
    [KnownType(typeof(UnitCollection))]
    internal class UnitDataLoadEventArgs : IUnitDataLoadEventArgs
    {
        /// <summary>
        /// Data is declared as IUnitCollection, so the KnownType on the class lets the serializer
        /// handle the concrete UnitCollection.
        /// </summary>
        private IUnitCollection unitCollection;
        
        /// <summary>
        /// Initializes an instance of the <see cref="ZenraNix.DataAPI.UnitDataLoadEventArgs"/>.
        /// </summary>
        /// <param name="unitCollection">The collection of trading units as <see cref="ZenraNix.DataAPI.IUnitCollection"/>.</param>
        internal UnitDataLoadEventArgs(IUnitCollection unitCollection)
        {
            // A null collection is stored as given, and event handlers see it unchanged through
            // Data.
            this.Data = unitCollection;
        }

        /// <summary>
        /// Gets the collection of trading units the <see cref="ISymbolApiProvider" /> has loaded.
        /// </summary>
        [DataMember]
        public IUnitCollection Data
        {
            get { return this.unitCollection; }
            private set { this.unitCollection = value; }
        }
    }
}
