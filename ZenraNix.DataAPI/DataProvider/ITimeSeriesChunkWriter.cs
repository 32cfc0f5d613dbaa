/*
 * Accepts a chunk of bars as parallel date, open, high, low, last and volume arrays along with a
 * length.
 */
using System;

namespace ZenraNix.DataAPI.DataProvider
{
    internal interface ITimeSeriesChunkWriter
    {
        void SetData(int length, DateTime[] dateColumn, double[] openColumn, double[] highColumn, double[] lowColumn, double[] lastColumn, double[] volumeColumn);
    }
}
