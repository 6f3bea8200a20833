/*
 * Builds a forgotten password link string from the given base link.
 */
namespace SolnoTix.Services.Info
{
	public interface IForgottenPasswordLinkBuilder
	{
		string Build(string baseLink);
	}
}
