using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
    /// <summary>
    /// Interface to represent a DataAccess exception.
    /// </summary>
    [ComVisible(true)]
    [Guid("F85A7D84-A407-4EE0-BB0F-409367D75BF7")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDataAccessException
    {
        /// <summary>
        /// Retrieves the type of data access exception error.
        /// </summary>
        DataAccessErrorType ErrorType { get; }

        /// <summary>
        /// Retrieves the data provider exception.
        /// </summary>
        string DataProviderError { get; }

        /// <summary>
        /// Gets the inner exception.
        /// </summary>
        new Exception InnerException { get; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        new string Message { get; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        new string Source { get; set; }

        /// <summary>
        /// Gets the stack trace.
        /// </summary>
        new string StackTrace { get; }

        /// <summary>
        /// Gets the base exception.
        /// </summary>
        /// <returns>The base exception.</returns>
        new Exception GetBaseException();

        /// <summary>
        /// Gets the string representation of the exception.
        /// </summary>
        /// <returns>The string representation.</returns>
        new string ToString();
    }
}
