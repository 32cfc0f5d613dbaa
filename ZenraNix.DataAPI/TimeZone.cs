/*
 * Holds a time zone as a type plus a code string, serializable by data contract and by binary
 * serialization, and exposed to COM. New instances default to UTC, and either Clone method gives a
 * copy.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
    /// <include file='Doc/TimeZone.xml' path='class/doc[@name="TimeZone"]/*'/>
	[DataContract]
	[Serializable]
	[ComVisible(true)]
	[Guid("6D7FD84A-4050-445C-A5BC-0D2A03A5DE1C")]
	[ProgId("ZenraNixDataAPI.TimeZone")]
	[ClassInterface(ClassInterfaceType.None)]
	public class TimeZone : ITimeZone, ICloneable
	{
		/// <include file='Doc/TimeZone.xml' path='class/doc[@name="TimeZone"]/constructor[@name="ctor"]/*'/>
		public TimeZone()
		{
			// New instances start as UTC, and Code stays null until it is set.
			this.Type = TimeZoneType.UTC;
		}

        /// <include file='Doc/TimeZone.xml' path='class/doc[@name="TimeZone"]/property[@name="Type"]/*'/>
        [DataMember]
        public TimeZoneType Type { get; set; }

        /// <include file='Doc/TimeZone.xml' path='class/doc[@name="TimeZone"]/property[@name="Code"]/*'/>
        [DataMember]
        public string Code { get; set; }

        /// <include file='Doc/TimeZone.xml' path='class/doc[@name="TimeZone"]/method[@name="Clone"]/*'/>
        object ICloneable.Clone()
        {
            // The untyped ICloneable.Clone delegates to the typed Clone, so both produce the same
            // copy.
            return Clone();
        }

        /// <include file='Doc/TimeZone.xml' path='class/doc[@name="TimeZone"]/method[@name="Clone"]/*'/>
        public ITimeZone Clone()
        {
            // Strings are immutable, so sharing the Code reference still gives an independent
            // copy.
            return new TimeZone { Type = Type, Code = Code };
        }
    }
}
