// Stand-in for Prism.Wpf: Prism.Modularity.ModuleInfo.
namespace Prism.Modularity
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// A module entry of the catalog: its name, its type's assembly-qualified name and the names of
    /// the modules it needs initialized first.
    /// </summary>
    public class ModuleInfo
    {
        /// <summary>
        /// Creates an empty entry (for XAML).
        /// </summary>
        public ModuleInfo()
        {
        }

        /// <summary>
        /// Creates the entry of a module.
        /// </summary>
        public ModuleInfo(string name, string type)
        {
            ModuleName = name;
            ModuleType = type;
        }

        /// <summary>
        /// Gets or sets the module's name.
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// Gets or sets the assembly-qualified name of the module's type.
        /// </summary>
        public string ModuleType { get; set; }

        /// <summary>
        /// Gets the names of the modules initialized before this one.
        /// </summary>
        public Collection<string> DependsOn { get; } = new Collection<string>();
    }
}
