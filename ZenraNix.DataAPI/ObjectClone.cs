/*
 * Deep-copies an object by writing it to a memory stream with DataContractSerializer and reading
 * it back.
 */
using System.Runtime.Serialization;

namespace ZenraNix.DataAPI
{
	internal static class ObjectClone
	{
		public static T Clone<T>(T RealObject)
		{
			T result;
			using (System.IO.Stream stream = new System.IO.MemoryStream())
			{
				// The runtime type keeps derived members; only data-contract members are copied.
				DataContractSerializer serializer = new DataContractSerializer(RealObject == null ? typeof(T) : RealObject.GetType());
				serializer.WriteObject(stream, RealObject);
				stream.Seek(0L, System.IO.SeekOrigin.Begin);
				result = (T)serializer.ReadObject(stream);
			}
			return result;
		}
	}
}
