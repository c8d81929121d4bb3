/*
 * Declares one call that checks a password request and yields user information.
 */
namespace TalsaTix.Tool.Abstractions.Auth
{
	public interface IPasswordAuthenticator
	{
		UserInfo Authenticate(PasswordAuthRequest request);
	}
}
