/*
 * Checks the settings that ship with the terminal, each against its own temporary folder. The
 * brand's Config.xml must name the one embedded system workspace, and an empty store must preload
 * it. A language chosen while nobody is logged in must be announced and then read back by a second
 * LocalizationService. The news cache header must serialize through its declared base type. Each
 * temporary folder and the UI cultures are restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml.Serialization;
using Calleria.Services.NewsServiceReference;
using GALVENO.Services;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Localization;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using GALVENO.UI.Events;
using GALVENO.UI.Services;
using GALVENO.UI.Workspaces;
using IxneDor.Interfaces;
using IxneDor.Localization;
using Prism.Events;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Storage.PathBuilder;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.Services;
using Xunit;

namespace SolnoTix.Tests.Shell
{
    /// <summary>
    /// What the start and the jobs read besides the code: the brand configuration beside the executable, the
    /// embedded system workspaces, the language kept for all users, and the news service's request header.
    /// </summary>
    public class ShippedSettingsTests
    {
        [Fact]
        public void NewUserStartsFromTheSystemWorkspaceTheBrandConfigurationNames()
        {
            // As BrandedApplication.LoadConfig reads it, from Config.xml beside the executable.
            var config = Config.Create(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml")));
            // These values come from the shipped Config.xml, so changing it breaks the test.
            Assert.Equal("AdvantageTrader", config.Brand);
            Assert.False(config.IsForexBrand);

            var root = NewFolder();
            try
            {
                var fileSystem = new FileSystem();
                // The storage is rooted in the empty temporary folder, so no saved workspace
                // exists there.
                var storage = new StorageService(new PathBuilder(fileSystem, Paths(root)), fileSystem);
                var logger = new NullLogger();
                // The terminal module registers SystemWorkspacesStorage over its ResourceProvider; the terminal's
                // workspace service tries the brand's default workspace before the first system one.
                var systemWorkspaces = new SystemWorkspacesStorage(new ResourceProvider());
                // The embedded resources hold exactly one workspace, the brand's default.
                Assert.Equal(new[] { config.DefaultWorkspace }, systemWorkspaces.Names);
                var service = new WorkspaceService(new EventAggregator(), storage, logger, systemWorkspaces, new TypeNamesXmlNormalize(logger));

                // With nothing stored, preloading falls back to the system workspace.
                service.PreloadCurrent();

                Assert.True(service.IsSystemPreloaded);
                Assert.Equal(config.DefaultWorkspace, service.CurrentWorkspaceName);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void LanguageChosenBeforeLogInIsAnnouncedAndKeptForAllUsers()
        {
            var root = NewFolder();
            // Both cultures are saved because changing the language may set them; the finally
            // block puts them back for the tests that follow.
            var culture = CultureInfo.DefaultThreadCurrentUICulture;
            var threadCulture = CultureInfo.CurrentUICulture;
            try
            {
                var fileSystem = new FileSystem();
                var paths = Paths(root);
                // Nobody is logged in: the per-user folders can't be reached.
                Func<ISettingsService> settings = () => new TerminalSettingsService(
                    new StorageService(new UserPathBuilder(Stand<ISession>.Make(c => null), fileSystem, paths), fileSystem), fileSystem, paths);
                // CheckAccess answers true so dispatched work runs inline; every other call
                // answers null.
                var dispatcher = Stand<IDispatcher>.Make(c => c.MethodName == "CheckAccess" ? (object)true : null);
                var events = new EventAggregator();
                var published = new List<string>();
                events.GetEvent<LocalizationChangingEvent>().Subscribe(e => published.Add("changing " + e.LanguageInfo.Language));
                events.GetEvent<LocalizationChangedEvent>().Subscribe(e => published.Add("changed"));

                var service = new LocalizationService(settings(), events, new NullLogger(), null, dispatcher);
                service.ChangeCurrentLanguage(new LanguageInfo(Language.German));

                // Changing comes before changed, and it carries the new language.
                Assert.Equal(new[] { "changing German", "changed" }, published);
                // A fresh aggregator and settings service still find German, so the choice was
                // stored for all users.
                var next = new LocalizationService(settings(), new EventAggregator(), new NullLogger(), null, dispatcher);
                Assert.Equal(Language.German, next.CurrentLanguage.Language);
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentUICulture = culture;
                CultureInfo.CurrentUICulture = threadCulture;
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void NewsRequestsCacheHeaderSerializesAsItsDeclaredType()
        {
            // The header member is declared as CacheRequest; every news call sends a PassThroughCacheRequest.
            var writer = new StringWriter();
            // XmlSerializer throws for a derived type its declared type doesn't know about; on
            // success the output names the derived type.
            new XmlSerializer(typeof(CacheRequest)).Serialize(writer, new PassThroughCacheRequest());

            Assert.Contains("PassThroughCacheRequest", writer.ToString());
        }

        private static IPathProvider Paths(string root)
        {
            // The callback answers root only for the BrokerPath getter and null for every other
            // call.
            return Stand<IPathProvider>.Make(c => c.MethodName == "get_BrokerPath" ? root : null);
        }

        private static string NewFolder()
        {
            // The N format gives 32 hex digits with no hyphens, so parallel runs don't share a
            // folder.
            var root = Path.Combine(Path.GetTempPath(), "solnotix-settings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            return root;
        }
    }
}
