/*
 * Declares one call building an authentication result from already-known user information.
 */
namespace TalsaTix.Tool.Abstractions.Auth
{
	public interface ILdapPrincipalFactory
	{
		AuthenticationResult CreateAwarePrincipal(UserInfo userInfo);
	}
}
