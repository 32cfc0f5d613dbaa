/*
 * Event payload that carries a loaded instrument to handlers; assembly code sets it once, and
 * Instrument is registered as a known type so the interface-typed member can be serialized.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	[Guid("CB66A2A8-E176-4628-A41A-F18C690CF08F"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.InstrumentDataLoadEventArgs"), ComVisible(true)]
	[DataContract, KnownType(typeof(Instrument))]
	public class InstrumentDataLoadEventArgs : IInstrumentDataLoadEventArgs
	{
		[DataMember]
		public IInstrument Data
		{
			get;
			private set;
		}

		internal InstrumentDataLoadEventArgs(IInstrument data)
		{
			this.Data = data;
		}
	}
}
