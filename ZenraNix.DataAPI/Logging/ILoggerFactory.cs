/*
 * Returns the ILogger to use for a given Type.
 */
using System;

namespace ZenraNix.DataAPI.Logging
{
    internal interface ILoggerFactory
    {
        ILogger GetLogger(Type type);
    }
}
