/*
 * Reflection operations behind an interface: loading assemblies and their types, listing domain
 * assemblies, and resolving types by program id.
 */
namespace GALVENO.Services
{
    using System;
    using System.Reflection;

    public interface IReflectionService
    {
        Type[] GetAssemblyTypesFrom(string fileName);
        bool AssembliesNeedToBeReloaded();
        Assembly GetEntryAssembly();
        Assembly GetExecutingAssembly();
        Type GetTypeFromProgramId(string id);
        Assembly[] GetDomainAssemblies();
        Assembly LoadAssembly(string path);
    }
}
