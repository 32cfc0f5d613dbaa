namespace ZenraNix.DataAPI
{
    using ZenraNix.DataAPI.DataProvider;
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(true)]
    [Guid("4200018C-9E47-4680-B850-3318EFFE55BA")]
    [ProgId("ZenraNixDataAPI.TimeSeriesChunk")]
    [ClassInterface(ClassInterfaceType.None)]
    [DataContract]
    [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "This is a chunk of data.")]
    public class TimeSeriesChunk : ITimeSeriesChunk, ITimeSeriesChunkWriter
    {
        public TimeSeriesChunk() : this(DataAPIConfigurationSingleton.Current.ChunkSize, TimeSeriesFact.All) { }

        public TimeSeriesChunk(TimeSeriesFact facts) : this(DataAPIConfigurationSingleton.Current.ChunkSize, facts) { }

        internal TimeSeriesChunk(int capacity, TimeSeriesFact facts)
        {
            Capacity = capacity;
            Facts = facts;

            var date = new DateTime[Capacity];
            double[] open = null;
            double[] high = null;
            double[] low = null;
            double[] last = null;
            double[] volume = null;

            if ((facts & TimeSeriesFact.Open) != 0) open = new double[Capacity];
            if ((facts & TimeSeriesFact.High) != 0) high = new double[Capacity];
            if ((facts & TimeSeriesFact.Low) != 0) low = new double[Capacity];
            if ((facts & TimeSeriesFact.Last) != 0) last = new double[Capacity];
            if ((facts & TimeSeriesFact.Volume) != 0) volume = new double[Capacity];

            ((ITimeSeriesChunkWriter)this).SetData(0, date, open, high, low, last, volume);
        }

        #region ITimeSeriesChunk Members

        [DataMember]
        public int Count { get; private set; }

        [DataMember]
        public int Capacity { get; private set; }

        [DataMember]
        public TimeSeriesFact Facts { get; private set; }

        [DataMember]
        public DateTime[] Date { get; private set; }

        [DataMember]
        public double[] Open { get; private set; }

        [DataMember]
        public double[] High { get; private set; }

        [DataMember]
        public double[] Low { get; private set; }

        [DataMember]
        public double[] Last { get; private set; }

        [DataMember]
        public double[] Volume { get; private set; }

        #endregion

        #region ITimeSeriesChunkWriter Members

        void ITimeSeriesChunkWriter.SetData(int length, DateTime[] dateColumn, double[] openColumn, double[] highColumn, double[] lowColumn, double[] lastColumn, double[] volumeColumn)
        {
            #region Precondition
            Debug.Assert(length >= 0);
            Debug.Assert(dateColumn != null);
            Debug.Assert(length <= dateColumn.Length);
            Debug.Assert((openColumn == null && (Facts & TimeSeriesFact.Open) == 0) || (openColumn != null && (Facts & TimeSeriesFact.Open) != 0));
            Debug.Assert(openColumn == null || length <= openColumn.Length);
            Debug.Assert((highColumn == null && (Facts & TimeSeriesFact.High) == 0) || (highColumn != null && (Facts & TimeSeriesFact.High) != 0));
            Debug.Assert(highColumn == null || length <= highColumn.Length);
            Debug.Assert((lowColumn == null && (Facts & TimeSeriesFact.Low) == 0) || (lowColumn != null && (Facts & TimeSeriesFact.Low) != 0));
            Debug.Assert(lowColumn == null || length <= lowColumn.Length);
            Debug.Assert((lastColumn == null && (Facts & TimeSeriesFact.Last) == 0) || (lastColumn != null && (Facts & TimeSeriesFact.Last) != 0));
            Debug.Assert(lastColumn == null || length <= lastColumn.Length);
            Debug.Assert((volumeColumn == null && (Facts & TimeSeriesFact.Volume) == 0) || (volumeColumn != null && (Facts & TimeSeriesFact.Volume) != 0));
            Debug.Assert(volumeColumn == null || length <= volumeColumn.Length);
            #endregion

            Count = length;

            Date = dateColumn;

            Open = openColumn;
            High = highColumn;
            Low = lowColumn;
            Last = lastColumn;
            Volume = volumeColumn;
        }
        #endregion

        public bool ApplyUpdate(ITimeSeriesUpdate update, out ITimeSeriesChunk next)
        {
            var isNewChunk = false;

            int index;
            TimeSeriesChunk current = this;

            if (update.UpdateType == TimeSeriesUpdateType.Append)
            {
                if (Count < Capacity)
                {
                    index = Count++;
                    next = null;
                }
                else
                {
                    index = 0;

                    current = new TimeSeriesChunk(Capacity, Facts);

                    isNewChunk = true;
                    next = current;
                    current.Count = 1;
                }
            }
            else if (update.UpdateType == TimeSeriesUpdateType.Update)
            {
                index = Count - 1;

                next = null;
            }
            else
            {
                throw new NotImplementedException("Unexpected enumeration value in " + typeof(TimeSeriesUpdateType).Name);
            }

            // Date is always there.
            current.Date[index] = update.Date;

            if ((Facts & TimeSeriesFact.Open) != 0) current.Open[index] = update.Open;
            if ((Facts & TimeSeriesFact.High) != 0) current.High[index] = update.High;
            if ((Facts & TimeSeriesFact.Low) != 0) current.Low[index] = update.Low;
            if ((Facts & TimeSeriesFact.Last) != 0) current.Last[index] = update.Last;

            if ((Facts & TimeSeriesFact.Volume) != 0) current.Volume[index] = update.Volume;

            return isNewChunk;
        }

        public TimeSeriesRecord GetRecord(int index)
        {
            var record = new TimeSeriesRecord();
            record.Reset();
            record.Date = Date[index];
            if (Open != null) record.Open = Open[index];
            if (High != null) record.High = High[index];
            if (Low != null) record.Low = Low[index];
            if (Last != null) record.Last = Last[index];
            if (Volume != null) record.Volume = Volume[index];
            return record;
        }

        public object[] GetDateVariant()
        {
            return Date.Cast<object>().ToArray();
        }

        public object[] GetOpenVariant()
        {
            return Open.Cast<object>().ToArray();
        }

        public object[] GetHighVariant()
        {
            return High.Cast<object>().ToArray();
        }

        public object[] GetLowVariant()
        {
            return Low.Cast<object>().ToArray();
        }

        public object[] GetLastVariant()
        {
            return Last.Cast<object>().ToArray();
        }

        public object[] GetVolumeVariant()
        {
            return Volume.Cast<object>().ToArray();
        }
    }
}
