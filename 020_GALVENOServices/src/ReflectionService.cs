namespace GALVENO.Services
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Assembly loading and type lookup over the current application domain.
    /// </summary>
    public class ReflectionService : IReflectionService
    {
        /// <summary>
        /// Loads the assembly file by path and returns all its types; a type that fails to load
        /// gives <see cref="ReflectionTypeLoadException"/>, which the caller handles.
        /// </summary>
        public Type[] GetAssemblyTypesFrom(string fileName)
        {
            return this.LoadAssembly(fileName).GetTypes();
        }

        /// <summary>
        /// True when an assembly loaded from the application folder has been replaced on disk by a
        /// file of another identity (an update was installed while the application ran), so a
        /// restart is needed to use the new files.
        /// </summary>
        public bool AssembliesNeedToBeReloaded()
        {
            var baseDirectory = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);

            return this.GetDomainAssemblies()
                       .Where(e => !e.IsDynamic && !string.IsNullOrEmpty(e.Location))
                       .Where(e => Path.GetFullPath(e.Location).StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
                       .Any(e => File.Exists(e.Location) && AssemblyName.GetAssemblyName(e.Location).FullName != e.GetName().FullName);
        }

        /// <summary>
        /// The process's entry assembly; null when started from unmanaged code.
        /// </summary>
        public Assembly GetEntryAssembly()
        {
            return Assembly.GetEntryAssembly();
        }

        /// <summary>
        /// The assembly holding the application's services.
        /// </summary>
        public Assembly GetExecutingAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// The COM type registered under the program id; null when it is not installed.
        /// </summary>
        public Type GetTypeFromProgramId(string id)
        {
            return Type.GetTypeFromProgID(id);
        }

        /// <summary>
        /// All assemblies loaded in the current application domain.
        /// </summary>
        public Assembly[] GetDomainAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        /// <summary>
        /// Loads the assembly from the path into the load-from context.
        /// </summary>
        public Assembly LoadAssembly(string path)
        {
            return Assembly.LoadFrom(path);
        }
    }
}
