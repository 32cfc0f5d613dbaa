using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Represents a unit.
    /// </summary>
    [ComVisible(true)]
    [DataContract]
    [Guid("36265853-7192-4240-B734-CEFBFEC48574")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.Unit")]
    public class Unit : IUnit
    {
        /// <summary>
        /// Private setters let the data contract serializer restore these while the public surface
        /// stays read-only. COM clients reach the members only through IUnit because of
        /// ClassInterfaceType.None.
        /// </summary>
        private int id;
        private UnitCategory category;
        private string longName;
        private string shortName;
        private int baseId;
        private double baseConversionFactor;

        /// <summary>
        /// Values are stored unchecked. BaseId is not verified against any loaded unit, and a zero,
        /// negative or NaN conversion factor is accepted.
        /// </summary>
        internal Unit(int id,
            UnitCategory category,
            string longName,
            string shortName,
            int baseId,
            double baseConversionFactor)
        {
            this.Id = id;
            this.Category = category;
            this.LongName = longName;
            this.ShortName = shortName;
            // BaseId and BaseConversionFactor belong together; changing one without the other
            // leaves a factor that refers to a different base.
            this.BaseId = baseId;
            this.BaseConversionFactor = baseConversionFactor;
        }

        /// <summary>
        /// Gets the unit id.
        /// </summary>
        [DataMember]
        public int Id
        {
            get { return this.id; }
            private set { this.id = value; }
        }

        /// <summary>
        /// Gets the category of this unit (pricing,yield, etc).
        /// </summary>
        [DataMember]
        public UnitCategory Category
        {
            get { return this.category; }
            private set { this.category = value; }
        }

        /// <summary>
        /// Gets the long name to display for this unit.
        /// </summary>
        [DataMember]
        public string LongName
        {
            get { return this.longName; }
            private set { this.longName = value; }
        }

        /// <summary>
        /// Gets the  short name to display for this unit.
        /// </summary>
        [DataMember]
        public string ShortName
        {
            get { return this.shortName; }
            private set { this.shortName = value; }
        }

        /// <summary>
        /// Gets the id of the base unit for this unit.
        /// </summary>
        [DataMember]
        public int BaseId
        {
            get { return this.baseId; }
            private set { this.baseId = value; }
        }

        /// <summary>
        /// Gets the factor to convert to the base unit .
        /// </summary>
        [DataMember]
        public double BaseConversionFactor
        {
            get { return this.baseConversionFactor; }
            private set { this.baseConversionFactor = value; }
        }
    }
}
