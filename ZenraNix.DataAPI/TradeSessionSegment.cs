namespace ZenraNix.DataAPI
{
    using System;
    using System.Runtime.Serialization;
    using System.Runtime.InteropServices;
    using ZenraNix.DataAPI;

    /// <summary>
    /// Defines a trading session by:
    /// the date/time periods and weekdays the market trades on
    /// the IsSpecialTrading flag that indicates if the trading session is normal or special.
    /// </summary>
    [ComVisible(true)]
    [DataContract]
    [KnownType(typeof(TradeSessionCollection))]
    [Guid("3C1BB088-2B6A-4D62-A55D-129147FF91F4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ZenraNixDataAPI.TradeSessionSegment")]
    public class TradeSessionSegment : ITradeSessionSegment
    {
        /// <summary>
        /// These fields back the DataMember properties. The serializer fills them through the
        /// private setters without running the constructor, so checks placed only in the
        /// constructor are skipped on deserialization.
        /// </summary>
        private DateTime validFrom;
        private DateTime validTo;
        private bool isSpecialTrading;
        private string timeZone;
        private ITradeSessionCollection tradeSessions;
        private DateTime specialTradeDate;

        /// <summary>
        /// No argument is checked: a ValidTo earlier than ValidFrom, a null time zone or a null
        /// session collection are all stored as given. The two leading DateTime arguments can be
        /// swapped without a compile error.
        /// </summary>
        internal TradeSessionSegment(
            DateTime validFrom,
            DateTime validTo,
            bool isSpecialTrading,
            DateTime specialTradeDate,
            string timeZone,
            ITradeSessionCollection tradeSessions)
        {
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            this.IsSpecialTrading = isSpecialTrading;
            this.TimeZone = timeZone;
            this.TradeSessions = tradeSessions;
            // This is stored even when IsSpecialTrading is false, so readers must check the flag
            // before relying on this date.
            this.SpecialTradeDate = specialTradeDate;
        }

        /// <summary>
        /// Gets the start of the validity time for the trading session (inclusive).
        /// </summary>
        [DataMember]
        public DateTime ValidFrom
        {
            get { return this.validFrom; }
            private set { this.validFrom = value; }
        }

        /// <summary>
        /// Gets the end of the validity time for the trading session (exclusive).
        /// </summary>
        [DataMember]
        public DateTime ValidTo
        {
            get { return this.validTo; }
            private set { this.validTo = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this trading session is for a normal day, or for a special day.
        /// </summary>
        [DataMember]
        public bool IsSpecialTrading
        {
            get { return this.isSpecialTrading; }
            private set { this.isSpecialTrading = value; }
        }

        /// <summary>
        /// Gets the time zone for this symbol in Olson format (e.g. America/New_York).
        /// </summary>
        [DataMember]
        public string TimeZone
        {
            get { return this.timeZone; }
            private set { this.timeZone = value; }
        }

        /// <summary>
        ///  Gets the collection of trading sessions defined by validFrom/validTo, start/end time and weekdays.
        /// </summary>
        [DataMember]
        public ITradeSessionCollection TradeSessions
        {
            get { return this.tradeSessions; }
            private set { this.tradeSessions = value; }
        }

        /// <summary>
        /// Gets the special trade date for this trading session (valid only if IsSpecialTrading is true).
        /// </summary>
        [DataMember]
        public DateTime SpecialTradeDate
        {
            get { return this.specialTradeDate; }
            private set { this.specialTradeDate = value; }
        }
    }
}
