// Stand-in for Prism.Wpf: Prism.Modularity.ModuleCatalog.
namespace Prism.Modularity
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Markup;

    /// <summary>
    /// A list of modules, which a XAML resource can declare:
    /// a ModuleCatalog element holding ModuleInfo elements.
    /// </summary>
    [ContentProperty(nameof(Items))]
    public class ModuleCatalog : IModuleCatalog
    {
        /// <summary>
        /// Gets the module entries (the XAML content).
        /// </summary>
        public Collection<ModuleInfo> Items { get; } = new Collection<ModuleInfo>();

        /// <inheritdoc />
        public IEnumerable<ModuleInfo> Modules => Items;

        /// <summary>
        /// Reads a catalog from a XAML resource of the application, such as
        /// "/Shell;component/ModuleCatalog.xaml".
        /// </summary>
        public static ModuleCatalog CreateFromXaml(Uri builderResourceUri)
        {
            var streamInfo = Application.GetResourceStream(builderResourceUri);
            if (streamInfo == null)
            {
                throw new FileNotFoundException("The module catalog resource was not found.", builderResourceUri.ToString());
            }

            using (var stream = streamInfo.Stream)
            {
                return CreateFromXaml(stream);
            }
        }

        /// <summary>
        /// Reads a catalog from a XAML stream.
        /// </summary>
        public static ModuleCatalog CreateFromXaml(Stream xamlStream)
        {
            if (xamlStream == null)
            {
                throw new ArgumentNullException(nameof(xamlStream));
            }

            return (ModuleCatalog)XamlReader.Load(xamlStream);
        }

        /// <inheritdoc />
        public void AddModule(ModuleInfo moduleInfo)
        {
            Items.Add(moduleInfo);
        }
    }
}
