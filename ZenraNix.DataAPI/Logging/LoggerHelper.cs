using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenraNix.DataAPI.Logging
{
    /// <summary>
    /// Logger helper clas for serializing object to log and logging data access exceptions
    /// </summary>
    internal static class LoggerHelper
    {
        /// <summary>
        /// Utility Function to Serialize Any Passed in Object to its String Representation
        /// </summary>
        /// <param name="obj">XML/Serializable Object to be Serialized into String</param>
        /// <returns></returns>
        public static string SerializeObject(Object obj)
        {
#if DEBUG
            if (obj == null)
            {
                return null;
            }
            DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
            using (var ms = new System.IO.MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
#else
            return null;
#endif 
        }

        /// <summary>
        /// Utility function to log a DataAccessException
        /// </summary>
        /// <param name="logger">Actual Logger Object logging the exception</param>
        /// <param name="methodName">Name of Calling Method</param>
        /// <param name="dataAccessEx">Actual Exception Object</param>
        public static void LogDataAccessException(ILogger logger, string methodName, DataAccessException dataAccessEx)
        {
            if (logger.IsErrorEnabled)
            {
                var serviceEx = dataAccessEx.ServiceException;

                if (serviceEx != null)
                {
                    logger.ErrorFormat("{0}: There was a problem processing the request. Message -> {1}  Detailed Message - > {2} ", methodName, serviceEx.Message, serviceEx.Details);
                }
                logger.Error(String.Format("{0}: An error occurred", methodName), dataAccessEx);            
                logger.FatalFormat("{0}: There was an unexpected error getting data. Exception -> {1}", methodName, dataAccessEx);
            }
        }
    }
}
