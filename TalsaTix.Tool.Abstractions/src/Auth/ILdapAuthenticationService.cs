/*
 * Declares one call turning a login request into an authentication result.
 */
namespace TalsaTix.Tool.Abstractions.Auth
{
	public interface ILdapAuthenticationService
	{
		AuthenticationResult Authenticate(LoginRequest loginRequest);
	}
}
