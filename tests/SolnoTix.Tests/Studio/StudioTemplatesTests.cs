using System;
using System.IO;
using System.Reflection;
using System.Resources;
using GALVENO.Services.Core;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using GALVENO.UI.Services;
using GALVENO.UI.Workspaces;
using Prism.Events;
using Xunit;

namespace SolnoTix.Tests.Studio
{
    /// <summary>
    /// The studio's shipped resources (015 Properties/Resources): the first start preloads the
    /// default workspace. (The templates make the new indicator and trading system of the studio's
    /// start chain, Shell/StudioCatalogTests.)
    /// </summary>
    public sealed class StudioTemplatesTests : IDisposable
    {
        private readonly PathProvider _paths = new PathProvider { Brand = "Studio" + Guid.NewGuid().ToString("N"), IsPortable = true };
        private readonly FileSystem _fileSystem = new FileSystem();

        public void Dispose()
        {
            if (Directory.Exists(_paths.BrokerPath))
            {
                Directory.Delete(_paths.BrokerPath, true);
            }
        }

        [Fact]
        public void FirstStartPreloadsTheShippedDefaultWorkspace()
        {
            // The studio's resources, as 015 Module gives them to the system workspaces storage.
            var resources = (ResourceManager)typeof(CydaFen.DeveloperModule.Module).Assembly
                .GetType("CydaFen.DeveloperModule.Properties.Resources")
                .GetProperty("ResourceManager", BindingFlags.NonPublic | BindingFlags.Static)
                .GetValue(null);
            var logger = new NullLogger();
            var service = new WorkspaceService(new EventAggregator(), new StorageService(new PathBuilder(_fileSystem, _paths), _fileSystem),
                logger, new SingleSystemWorkspacesStorage(resources), new TypeNamesXmlNormalize(logger));

            service.PreloadCurrent();

            Assert.True(service.IsSystemPreloaded);
            Assert.Equal("Default", service.CurrentWorkspaceName);
        }
    }
}
