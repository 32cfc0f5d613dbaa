using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    /// <summary>
    /// Makes the Data API's quality of service of the one PIXL sent: delayed when PIXL delays the data.
    /// </summary>
    static class QoSCreator
    {
        public static QoSDataLoadEventArgs Create(IQoSRequest request, QoS qos, ILogger logger)
        {
            bool isDelayed = qos.Delay > 0;
            if (logger.IsDebugEnabled)
            {
                logger.DebugFormat("QoS {0}: delay {1} s", request.Symbol, qos.Delay);
            }
            return new QoSDataLoadEventArgs(new QoSResponse(isDelayed)) { Status = isDelayed ? DataStatus.Delayed : DataStatus.Live };
        }
    }
}
