namespace ZenraNix.DataAPI.XenithServices.ModuleActivation
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Runtime.Loader;

	/// <summary>
	/// The activation context of the Eikon side-by-side libraries: while it is active on a thread,
	/// a native library that thread loads and the runtime cannot find is looked up in the folder of this library.
	/// </summary>
	internal sealed class ActivationContextEikon : IDisposable
	{
		[ThreadStatic]
		private static string s_activeFolder;

		private readonly string _folder = Path.GetDirectoryName(typeof(ActivationContextEikon).Assembly.Location);
		private string _previousFolder;
		private bool _isActive;

		static ActivationContextEikon()
		{
			AssemblyLoadContext.GetLoadContext(typeof(ActivationContextEikon).Assembly).ResolvingUnmanagedDll += OnResolvingUnmanagedDll;
		}

		/// <summary>
		/// Activates the context on the calling thread.
		/// </summary>
		public void Activate()
		{
			_previousFolder = s_activeFolder;
			s_activeFolder = _folder;
			_isActive = true;
		}

		/// <summary>
		/// Deactivates the context: the thread's previous context is active again.
		/// </summary>
		public void Deactivate()
		{
			if (_isActive)
			{
				s_activeFolder = _previousFolder;
				_isActive = false;
			}
		}

		public void Dispose()
		{
			Deactivate();
		}

		private static IntPtr OnResolvingUnmanagedDll(Assembly assembly, string libraryName)
		{
			IntPtr handle;
			string folder = s_activeFolder;
			return folder != null && NativeLibrary.TryLoad(Path.Combine(folder, libraryName), out handle) ? handle : IntPtr.Zero;
		}
	}
}
