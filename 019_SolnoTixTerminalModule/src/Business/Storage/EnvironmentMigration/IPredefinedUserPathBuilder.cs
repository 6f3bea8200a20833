/*
 * A path builder bound to a settable user name, with a method that rewrites the user part of a
 * given path.
 */
using GALVENO.Services.Storage;

namespace SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration
{
    public interface IPredefinedUserPathBuilder : IPathBuilder
    {
        string UserName { get; set; }
        string ReplaceUser(string path);
    }
}
