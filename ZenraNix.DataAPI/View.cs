using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Represents a view.
    /// </summary>
    [ComVisible(true)]
    [DataContract]
    [KnownType(typeof(IntervalInfoCollection))]
    [KnownType(typeof(DisplayUnit))]
    [Guid("E89B9818-C0B1-4D84-ACF8-5540D970D321")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.View")]
    public class View : IView
    {
        /// <summary>
        /// Private setters let the data contract serializer fill these without a constructor call.
        /// COM clients reach the members only through IView.
        /// </summary>
        private string name;
        private string longDescription;
        private string shortDescription;
        private IIntervalInfoCollection intervals;
        private bool isDefault;
        private bool isDefaultPrice;
        private bool isDefaultYield;
        private IDisplayUnit displayUnit;

        /// <summary>
        /// Three bool flags sit side by side among the parameters, so swapping two of them still
        /// compiles. The interval collection comes last here, although its field is declared
        /// earlier.
        /// </summary>
        internal View(string name,
            string longDescription,
            string shortDescription,
            bool isDefault,
            bool isDefaultPrice,
            bool isDefaultYield,
            IDisplayUnit displayUnit,
            IIntervalInfoCollection intervals)
        {
            this.Name = name;
            this.LongDescription = longDescription;
            this.ShortDescription = shortDescription;
            // The three default flags are independent. Nothing here keeps only one view per series
            // marked as default, default price or default yield.
            this.IsDefault = isDefault;
            this.IsDefaultPrice = isDefaultPrice;
            this.IsDefaultYield = isDefaultYield;
            // DisplayUnit and Intervals are typed as interfaces, so the KnownType attributes on
            // the class must name their concrete classes for serialization. A null for either is
            // accepted.
            this.DisplayUnit = displayUnit;
            this.Intervals = intervals;
        }

        /// <summary>
        /// Gets the name of this view.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return this.name; }
            private set { this.name = value; }
        }

        /// <summary>
        /// Gets the long name of this view.
        /// </summary>
        [DataMember]
        public string LongDescription
        {
            get { return this.longDescription; }
            private set { this.longDescription = value; }
        }

        /// <summary>
        /// Gets the short name of this view.
        /// </summary>
        [DataMember]
        public string ShortDescription
        {
            get { return this.shortDescription; }
            private set { this.shortDescription = value; }
        }

        /// <summary>
        /// Gets the collection of intervals for this view.
        /// </summary>
        [DataMember]
        public IIntervalInfoCollection Intervals
        {
            get { return this.intervals; }
            private set { this.intervals = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this view is the default view for the data series.
        /// </summary>
        [DataMember]
        public bool IsDefault
        {
            get { return this.isDefault; }
            private set { this.isDefault = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this view is the preferred view for querying price series.
        /// </summary>
        [DataMember]
        public bool IsDefaultPrice
        {
            get { return this.isDefaultPrice; }
            private set { this.isDefaultPrice = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this view is the preferred view for querying yield series.
        /// </summary>
        [DataMember]
        public bool IsDefaultYield
        {
            get { return this.isDefaultYield; }
            private set { this.isDefaultYield = value; }
        }

        /// <summary>
        /// Gets the unit to display the values of the series for this view.
        /// </summary>
        [DataMember]
        public IDisplayUnit DisplayUnit
        {
            get { return this.displayUnit; }
            private set { this.displayUnit = value; }
        }
    }
}
