namespace ZenraNix.DataAPI.XenithServices.ModuleActivation
{
	/// <summary>
	/// An interface for the activation strategy.
	/// </summary>
	internal interface IActivationStrategy
	{
		/// <summary>
		/// Calculates the specified manifest source path.
		/// </summary>
		/// <param name="manifestSourcePath">The manifest source path.</param>
		/// <param name="assemblyPath">The assembly path.</param>
		/// <param name="versionString">The version string.</param>
		void Calculate(
			out string manifestSourcePath,
			out string assemblyPath,
			out string versionString);
	}
}
