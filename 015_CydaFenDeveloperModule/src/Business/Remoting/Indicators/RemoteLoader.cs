using System;
using System.Reflection;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators
{
    /// <summary>
    /// Created inside the sandbox AppDomain, so the assemblies it loads land in that domain and go
    /// away when the domain is unloaded.
    /// </summary>
    public class RemoteLoader : MarshalByRefObject
    {
        /// <summary>
        /// Loads the assembly at <paramref name="path"/> into the domain this loader lives in.
        /// </summary>
        public void LoadAssembly(string path)
        {
            Assembly.LoadFrom(path);
        }
    }
}
