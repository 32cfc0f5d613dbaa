/*
 * A mutable, cloneable request naming a symbol and the fields wanted for it; COM callers can set
 * the fields through an object array.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using ZenraNix.DataAPI.COM;

namespace ZenraNix.DataAPI
{
	[Serializable, Guid("2A08B2D5-0375-4C9F-8355-D4C31EFC8463"), ClassInterface(ClassInterfaceType.None), ProgId("ZenraNixDataAPI.QuoteRequest"), ComVisible(true)]
	[DataContract]
	public class QuoteRequest : ObjectSafety, IQuoteRequest, ICloneable
	{
		[DataMember]
		public string Symbol
		{
			get;
			set;
		}

		[DataMember]
		public string[] Fields
		{
			get;
			set;
		}

		/// <summary>
		/// Throws if the array is null or holds a non-string element; null elements stay null.
		/// </summary>
		public void SetFields(object[] fieldArray)
		{
			string[] fields = new string[fieldArray.Length];
			Array.Copy(fieldArray, fields, fieldArray.Length);
			this.Fields = fields;
		}

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Copies by data-contract serialization, so the clone gets its own Fields array.
		/// </summary>
		public IQuoteRequest Clone()
		{
			return ObjectClone.Clone<QuoteRequest>(this);
		}
	}
}
