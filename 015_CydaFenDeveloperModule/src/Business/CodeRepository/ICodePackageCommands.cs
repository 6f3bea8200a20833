/*
 * Exposes the publish, compile and display commands, each taking the code package they act on.
 */
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.Business.CodeRepository
{
    public interface ICodePackageCommands
    {
        IDelegateCommand<ICodePackage> PublishCommand { get; }
        IDelegateCommand<ICodePackage> CompileCommand { get; }
        IDelegateCommand<ICodePackage> DisplayCommand { get; }
    }
}
