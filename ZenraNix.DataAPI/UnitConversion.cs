using System;
using System.Linq;
using ZenraNix.DataAPI;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Defines a unit conversion.
    /// </summary>
    [ComVisible(true)]
    [DataContract]
    [Guid("636645C4-C1B6-41D8-919C-56096D0EC0D5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.UnitConversion")]
    public class UnitConversion : IUnitConversion
    {
        private int fromUnitId;
        private int toUnitId;
        private double factor;

        /// <summary>
        /// Direction matters: Factor applies from FromUnitId to ToUnitId, and nothing here provides
        /// the opposite direction. Equal ids, unknown ids and a zero factor are all accepted.
        /// </summary>
        internal UnitConversion(int fromUnitId, int toUnitId, double factor)
        {
            this.FromUnitId = fromUnitId;
            this.ToUnitId = toUnitId;
            // The factor is stored as a double, so results built from it carry binary rounding;
            // for example, 0.1 is not exact.
            this.Factor = factor;
        }

        /// <summary>
        /// Gets the unit <see cref="ZenraNix.DataAPI.IUnit.Id">Id</see> to convert from.
        /// </summary>
        [DataMember]
        public int FromUnitId
        {
            get { return this.fromUnitId; }
            private set { this.fromUnitId = value; }
        }

        /// <summary>
        /// Gets the unit <see cref="ZenraNix.DataAPI.IUnit.Id">Id</see> to convert to.
        /// </summary>
        [DataMember]
        public int ToUnitId
        {
            get { return this.toUnitId; }
            private set { this.toUnitId = value; }
        }

        /// <summary>
        /// Gets the factor to convert FromUnitId to ToUnitId.
        /// </summary>
        [DataMember]
        public double Factor
        {
            get { return this.factor; }
            private set { this.factor = value; }
        }
    }
}
