/*
 * A single check that returns true or false for whether validation passes.
 */
namespace SolnoTix.TerminalModule.Services
{
    public interface IAssemblyValidator
    {
        bool Validate();
    }
}
