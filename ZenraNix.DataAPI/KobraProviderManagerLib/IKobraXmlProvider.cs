namespace KobraProviderManagerLib
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security;

	/// <summary>The Kobra XML provider COM interface.</summary>
	[ComImport]
	[Guid("1E6ECC64-BC39-4A58-9707-CC8E1A09ACDE")]
	[TypeIdentifier]
	public interface IKobraXmlProvider
	{
		/// <summary>
		/// Gets the xml.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(301)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetXml([In][MarshalAs(UnmanagedType.BStr)] string bstrNodePath);
	}
}
