/*
 * Declares the managed COM bindings for a native bootstrap context object. IBootstrapContext lists
 * the dual-interface methods, and BootstrapContextClass names the creatable component.
 * BootstrapContext shares the interface IID and carries CoClass, so new BootstrapContext() yields
 * that object. Each method is an InternalCall stub forwarded by COM interop: strings travel as
 * BSTRs, setting values travel as VARIANTs, and error texts come back through out BSTR parameters.
 * No managed state or checks sit between callers and the native object.
 */
namespace ZenraNix.DataAPI.XenithServices.Authorization
{
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security;

	/// <summary>
	/// The IBootstrapContext interface.
	/// </summary>
	[Guid("7C8A2125-2744-4338-B559-4E64DCF6D425")]
	[SuppressUnmanagedCodeSecurity]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	internal interface IBootstrapContext
	{
		/// <summary>
		/// As in IBootstrap, member order here sets the vtable layout, and DispIds 1 to 12 must
		/// match the native type library. New members are therefore added after the last one, never
		/// in between.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void ComputeBasicSettingsValues();

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetProvidersSettingsValues([In][MarshalAs(UnmanagedType.IDispatch)] object pDispatchPropertyProvider);

		/// <summary>
		/// UnmanagedType.Struct on an object means a VARIANT, so the result arrives as whatever
		/// boxed .NET type the variant converts to. For example, an integer variant becomes an int,
		/// a BSTR variant becomes a string, and an empty variant becomes null. Callers must cast or
		/// convert it.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetSettingValue([In][MarshalAs(UnmanagedType.BStr)] string bstrSettingName);

		/// <summary>
		/// The value is packed into a VARIANT from its runtime type, so passing an int sends an
		/// integer variant and passing a string sends a BSTR variant.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetSettingValue([In][MarshalAs(UnmanagedType.BStr)] string bstrSettingName, [In][MarshalAs(UnmanagedType.Struct)] object varSettingValue);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		void ConfigureTraces();

		/// <summary>
		/// Both texts come back through out BSTR parameters rather than a return value. A null BSTR
		/// from the native side arrives as a null string, so callers should allow for null.
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetStageError(
			[Out][MarshalAs(UnmanagedType.BStr)] out string pbstrErrorTitle,
			[Out][MarshalAs(UnmanagedType.BStr)] out string pbstrErrorBody);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetActionError([Out][MarshalAs(UnmanagedType.BStr)] out string pbstrMessage);

		/// <summary>
		/// Takes the stage as a plain 32-bit int and returns a BSTR. EndStage takes no argument,
		/// and nothing on the managed side records which stage is open.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string BeginStage([In] int stageId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		void GetMessageFromId([In] int messageId, [Out][MarshalAs(UnmanagedType.BStr)] out string pbstrMessage);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		void EndStage();

		/// <summary>
		/// The bool is marshaled as a VARIANT_BOOL, the COM interop default, so true reaches the
		/// native side as -1 and false as 0.
		/// </summary>
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetActionError2([In] bool vbWantUserErrorOnly, [Out][MarshalAs(UnmanagedType.BStr)] out string pbstrMessage);

		/// <summary>
		/// bstrUUID goes in as a BSTR. pvbUserCachePathChanged is also a VARIANT_BOOL and is
		/// written by the native side before the call returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(12)]
		void ComputeUserCachePath([In][MarshalAs(UnmanagedType.BStr)] string bstrUUID, out bool pvbUserCachePathChanged);
	}

	/// <summary>
	/// Marshaling class for the IBootstrapContext.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("69A698AE-728E-43B9-89AE-3A649B3C9129")]
	[ComImport]
	[SuppressUnmanagedCodeSecurity]
	[ClassInterface(ClassInterfaceType.None)]
	internal class BootstrapContextClass : IBootstrapContext, BootstrapContext
	{
		/// <summary>
		/// The class lists its members in a different order from the interface. This is harmless,
		/// because calls reach the native object through IBootstrapContext's slots and not through
		/// this declaration order.
		/// </summary>
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public extern virtual string BeginStage([In] int stageId);

		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ComputeBasicSettingsValues();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(12)]
		public extern virtual void ComputeUserCachePath([In] [MarshalAs(UnmanagedType.BStr)] string bstrUUID, out bool pvbUserCachePathChanged);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public extern virtual void ConfigureTraces();

		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void EndStage();

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void GetActionError([Out][MarshalAs(UnmanagedType.BStr)] out string pbstrMessage);

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void GetActionError2([In] bool vbWantUserErrorOnly, [Out][MarshalAs(UnmanagedType.BStr)] out string pbstrMessage);

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void GetMessageFromId([In] int messageId, [Out][MarshalAs(UnmanagedType.BStr)] out string pbstrMessage);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object GetSettingValue([In][MarshalAs(UnmanagedType.BStr)] string bstrSettingName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public extern virtual void GetStageError(
			[Out][MarshalAs(UnmanagedType.BStr)] out string pbstrErrorTitle,
			[Out][MarshalAs(UnmanagedType.BStr)] out string pbstrErrorBody);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public extern virtual void SetProvidersSettingsValues([In][MarshalAs(UnmanagedType.IDispatch)] object pDispatchPropertyProvider);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void SetSettingValue([In][MarshalAs(UnmanagedType.BStr)] string bstrSettingName, [In][MarshalAs(UnmanagedType.Struct)] object varSettingValue);
	}

	/// <summary>
	/// The coclass interface of <see cref="BootstrapContextClass"/>.
	/// </summary>
	[ComImport]
	[Guid("7C8A2125-2744-4338-B559-4E64DCF6D425")]
	[CoClass(typeof(BootstrapContextClass))]
	internal interface BootstrapContext : IBootstrapContext
	{
	}
}
