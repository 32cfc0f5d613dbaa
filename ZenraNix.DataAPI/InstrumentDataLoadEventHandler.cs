using System;

namespace ZenraNix.DataAPI {
    /// <summary>
    /// Delegate for instrument data load event calls
    /// </summary>
    public delegate void InstrumentDataLoadEventHandler(object sender, IInstrumentDataLoadEventArgs e);
}
