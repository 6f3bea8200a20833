using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Prism.Modularity;
using Xunit;

namespace SolnoTix.Tests.Shell
{
    /// <summary>
    /// The development studio's start (003 shell): the modules its catalog names, as the module
    /// manager loads them from SolnoTix.UI. (The catalog is read as XML: XamlReader is
    /// PresentationFramework, which Mono lacks.)
    /// </summary>
    public class StudioCatalogTests
    {
        [Fact]
        public void StudioCatalogNamesModulesOfTheLibraryAndTheirDependencies()
        {
            XNamespace prism = "http://prismlibrary.com/";
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shell", "StudioModuleCatalog.xaml");
            var modules = XDocument.Load(path).Root.Elements(prism + "ModuleInfo").Select(e => new
            {
                ModuleName = (string)e.Attribute("ModuleName"),
                ModuleType = (string)e.Attribute("ModuleType"),
                DependsOn = e.Elements(prism + "ModuleInfo.DependsOn").Elements().Select(d => d.Value)
            }).ToArray();

            var names = modules.Select(m => m.ModuleName).ToArray();
            Assert.Equal(new[] { "Controls", "ChartsServices", "DeveloperModule" }, names);
            foreach (var info in modules)
            {
                var type = Type.GetType(info.ModuleType);
                Assert.True(type != null, info.ModuleName + ": " + info.ModuleType + " is not in SolnoTix.UI");
                Assert.True(typeof(IModule).IsAssignableFrom(type), info.ModuleType + " is no module");
                Assert.All(info.DependsOn, dependency => Assert.Contains(dependency, names));
            }
        }
    }
}
