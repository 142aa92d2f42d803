/*
 * Outcomes of an authorization check.
 */
namespace RALVIDOR.Base.Enums
{
	public enum ApiAuthorizationType
	{
		UserNotFound = 0,
		UserFoundWrongToken = 1,
		UserFoundAccountDisabled = 2,
		UserFoundAccountSuspended = 3,
		UserFoundNoAppAccess = 4,
		/// <summary>
		/// Has no explicit value, so it takes 5, one more than UserFoundNoAppAccess.
		/// </summary>
		UserFoundAndActive
	}
}
