using System;
using System.Runtime.InteropServices;

namespace ZenraNix.DataAPI
{
	/// <summary>
	/// The exception the Data API raises for a failed request or connection.
	/// </summary>
	[Guid("5C6B2F53-2F7B-4C43-9E0A-7D1B0F2E5A11"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
	public class DataAccessException : Exception, IDataAccessException
	{
		public DataAccessErrorType ErrorType
		{
			get;
			private set;
		}

		public string DataProviderError
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets what the data provider reported, when it reported details.
		/// </summary>
		internal ServiceError ServiceException
		{
			get
			{
				return string.IsNullOrEmpty(DataProviderError) ? null : new ServiceError(Message, DataProviderError);
			}
		}

		public DataAccessException(string message) : this(message, null, DataAccessErrorType.None, null)
		{
		}

		public DataAccessException(string message, DataAccessErrorType errorType, string dataProviderError) : this(message, null, errorType, dataProviderError)
		{
		}

		public DataAccessException(string message, Exception innerException, DataAccessErrorType errorType, string dataProviderError) : base(message, innerException)
		{
			this.ErrorType = errorType;
			this.DataProviderError = dataProviderError;
		}

		internal class ServiceError
		{
			public string Message
			{
				get;
				private set;
			}

			public string Details
			{
				get;
				private set;
			}

			public ServiceError(string message, string details)
			{
				this.Message = message;
				this.Details = details;
			}
		}
	}
}
