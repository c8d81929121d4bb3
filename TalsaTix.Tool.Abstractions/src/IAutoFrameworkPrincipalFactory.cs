/*
 * Builds an AuthenticationResult, including its principal, from a user name and group list.
 */
namespace TalsaTix.Tool.Abstractions
{
    using TalsaTix.Tool.Abstractions.Auth;

    public interface IAutoFrameworkPrincipalFactory
    {
        AuthenticationResult CreatePrincipal(UserInfo userInfo);
    }
}
