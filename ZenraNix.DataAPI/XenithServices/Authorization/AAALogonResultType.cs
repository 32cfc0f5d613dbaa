namespace ZenraNix.DataAPI.XenithServices.Authorization
{
	/// <summary>Result of login into AAA</summary>
	internal enum AAALogonResultType
	{
		/// <summary>Login successful</summary>
		Success = 0,

		/// <summary>Login failed</summary>
		Failure = 1,

		/// <summary>User canceled the login</summary>
		UserCanceled = 2
	}
}
