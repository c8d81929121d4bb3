/*
 * Declares a two-way conversion between plain strings and SecureString instances.
 */
using System.Security;

namespace TalsaTix.Tool.Abstractions.Auth
{
	public interface ISecureStringConverter
	{
		SecureString ConvertTo(string value);

		string ConvertFrom(SecureString value);
	}
}
