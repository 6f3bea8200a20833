// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): a project with its assembly references.
namespace ActiproSoftware.Text.Languages.DotNet.Reflection
{
    using System.Collections.Generic;

    /// <summary>
    /// A project and the names of the assemblies it refers to.
    /// </summary>
    public class ProjectAssembly : IProjectAssembly
    {
        /// <summary>
        /// Creates the project.
        /// </summary>
        public ProjectAssembly(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// The project's name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The referenced assemblies.
        /// </summary>
        public IAssemblyReferenceCollection AssemblyReferences { get; } = new References();

        private class References : IAssemblyReferenceCollection
        {
            private readonly List<string> names = new List<string>();

            public void Add(string assemblyName)
            {
                lock (this.names)
                {
                    this.names.Add(assemblyName);
                }
            }

            public void AddMsCorLib() => this.Add("mscorlib");
        }
    }
}
