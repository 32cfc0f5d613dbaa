/*
 * Declares the managed COM bindings for a native bootstrap object. IBootstrap describes its dual
 * interface, and BootstrapClass names the creatable component by its CLSID. Bootstrap joins the
 * two, so C# code can write new Bootstrap() and receive that COM object typed as IBootstrap. Every
 * member is an InternalCall stub with no managed body, so each call goes through the runtime's COM
 * interop to the native implementation. The code here enforces no call order between Initialize,
 * Terminate and the other operations.
 */
namespace ZenraNix.DataAPI.XenithServices.Authorization
{
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security;

	/// <summary>
	/// Managed translation of IBootstrap native interface.
	/// </summary>
	[Guid("2C86E8C9-4992-4DBC-B456-054024B5CDCF")]
	[ComImport]
	[SuppressUnmanagedCodeSecurity]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	internal interface IBootstrap
	{
		/// <summary>
		/// Context is marshaled as IDispatch in both directions, so an assigned object must be
		/// reachable through IDispatch, either as a COM object or as a COM-visible managed object.
		/// The getter and setter share DispId 1 and form one property.
		/// </summary>
		[DispId(1)]
		object Context
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(1)]
			get;

			// [param: In] marks the value as passed only into the native side, so nothing is
			// copied back to the caller after the set.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		/// <summary>
		/// Declaration order in this interface fixes each method's vtable slot after the IDispatch
		/// slots. Inserting, removing or reordering members therefore makes early-bound calls land
		/// on the wrong native method. Each DispId must also match the native type library for
		/// late-bound callers.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Initialize();

		/// <summary>
		/// Because this stub has no PreserveSig, as with every other void method here, a failure
		/// HRESULT from the native side is thrown as a COMException instead of being returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void Terminate();

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void InitializeProviders();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		void LoadProviders();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		void ConfigureWebserviceClients();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		void InitializeSSO();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		void CheckComponentsVersion();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		void SetupLocalization();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		void StartSSOHeartbeat();

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FlushProviders();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(12)]
		void DumpProviders();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(13)]
		void FlushProfile();

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void InstallHTASettings();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(15)]
		void DetectPreviousProductVersion();

		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ConfigureTraces();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(17)]
		void ApplyTraceLevel();

		/// <summary>
		/// PreserveSig makes the native int return come back unchanged, and failure codes are not
		/// turned into exceptions. Callers must inspect the value themselves. This is the only
		/// IBootstrap method declared this way.
		/// </summary>
		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		int InitializeSSOWithSessionRefCount();

		/// <summary>
		/// Unlike InitializeSSOWithSessionRefCount, this method has no PreserveSig, so a failure
		/// surfaces as an exception rather than as a return value.
		/// </summary>
		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void UninitializeSSOWithSessionRefCount();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(20)]
		void InstallLanguagePack();

		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void StartLAC();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(22)]
		void TerminateLAC();

		[DispId(23)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SynchronizeFiles();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(24)]
		void IsFileSynchronizationActive();

		[DispId(25)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ClearUserInformationCache();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(26)]
		void InitializeSSOWithSilentMode();

		[DispId(27)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void FlushConfigurationProvider();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(28)]
		void StartPreFilledCache();

		[DispId(29)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void WaitForPreFilledCache();

		/// <summary>
		/// DispIds in this interface run from 1 to 31 with no gaps or repeats. A new member needs
		/// an unused id that the native type library also assigns, and it must go after the last
		/// member so existing slots keep their positions.
		/// </summary>
		[DispId(30)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SubscribeEikonSupportTool();

		[DispId(31)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void UnsubscribeEikonSupportTool();
	}

	/// <summary>
	/// Used a COM accessible class implementing IBootstrap.
	/// </summary>
	[ComImport]
	[SuppressUnmanagedCodeSecurity]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("D7B67247-D683-4CA1-9060-F9228A6187B3")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	internal class BootstrapClass : IBootstrap, Bootstrap
	{
		/// <summary>
		/// The CLSID and FCanCreate on BootstrapClass let the runtime activate the native component
		/// when the class or the Bootstrap interface is constructed. Its extern virtual members
		/// have no bodies and only route into COM interop.
		/// </summary>
		[DispId(1)]
		public extern virtual object Context
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;

			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		/// <summary>
		/// The members of the class may be declared in any order, because calls reach the native
		/// object through IBootstrap's slots. The attributes here repeat the interface's, so a
		/// signature change must be made in both places.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Initialize();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public extern virtual void Terminate();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public extern virtual void InitializeProviders();

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void LoadProviders();

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ConfigureWebserviceClients();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		public extern virtual void InitializeSSO();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(8)]
		public extern virtual void CheckComponentsVersion();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		public extern virtual void SetupLocalization();

		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void StartSSOHeartbeat();

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void FlushProviders();

		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void DumpProviders();

		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void FlushProfile();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(14)]
		public extern virtual void InstallHTASettings();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(15)]
		public extern virtual void DetectPreviousProductVersion();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(16)]
		public extern virtual void ConfigureTraces();

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ApplyTraceLevel();

		/// <summary>
		/// This copy repeats the PreserveSig flag from the IBootstrap declaration, so the class
		/// member is declared with the same raw int return rather than an HRESULT converted to an
		/// exception.
		/// </summary>
		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		public extern virtual int InitializeSSOWithSessionRefCount();

		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void UninitializeSSOWithSessionRefCount();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(20)]
		public extern virtual void InstallLanguagePack();

		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void StartLAC();

		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void TerminateLAC();

		[DispId(23)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void SynchronizeFiles();

		[DispId(24)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void IsFileSynchronizationActive();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(25)]
		public extern virtual void ClearUserInformationCache();

		[DispId(26)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void InitializeSSOWithSilentMode();

		[DispId(27)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void FlushConfigurationProvider();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(28)]
		public extern virtual void StartPreFilledCache();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(29)]
		public extern virtual void WaitForPreFilledCache();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30)]
		public extern virtual void SubscribeEikonSupportTool();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(31)]
		public extern virtual void UnsubscribeEikonSupportTool();

		/// <summary>
		/// Explicit implementation of IBootstrap.Context alongside the public Context property.
		/// Both are extern and carry DispId 1, so they refer to the same native property.
		/// </summary>
		[DispId(1)]
		extern object IBootstrap.Context
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(1)]
			get;

			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}
	}

	/// <summary>
	/// The coclass interface of <see cref="BootstrapClass"/>.
	/// </summary>
	[ComImport]
	[Guid("2C86E8C9-4992-4DBC-B456-054024B5CDCF")]
	[CoClass(typeof(BootstrapClass))]
	internal interface Bootstrap : IBootstrap
	{
	}
}
