/*
 * Tests the chart template service on a real StorageService rooted in a fresh temporary folder, so
 * saved templates are real files. xUnit makes a new instance for each test, so each test gets its
 * own folder, and Dispose deletes that folder afterwards. One test saves a template through
 * storage, lists and renames it, then checks the moved text and the published event. The other
 * checks that Rename throws for a predefined name and for a name never saved.
 */
using System;
using System.IO;
using System.Linq;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;
using Prism.Events;
using SolnoTix.UI.Business.ChartTemplates;
using SolnoTix.UI.Business.Events;
using Xunit;

namespace SolnoTix.Tests.UI
{
    /// <summary>
    /// The template list of the chart toolbar and the rename of a user template, on the program's own
    /// storage service over a temporary folder.
    /// </summary>
    public class ChartTemplateServiceTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix keeps the folders of parallel or repeated runs apart.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "solnotix-templates-" + Guid.NewGuid().ToString("N"));
        private readonly EventAggregator _events = new EventAggregator();
        private readonly StorageService _storage;
        private readonly ChartTemplateService _service;

        public ChartTemplateServiceTests()
        {
            var fileSystem = new FileSystem();
            // TempPathProvider gives _root as the broker path, the logs path and the package path.
            _storage = new StorageService(new PathBuilder(fileSystem, new TempPathProvider(_root)), fileSystem);
            _service = new ChartTemplateService(_storage, _events, null, null, null, null);
        }

        public void Dispose()
        {
            // A test that saves nothing may leave no folder, and Directory.Delete would throw on a
            // missing one.
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }

        [Fact]
        public void ListsPredefinedTemplatesThenSavedOnesAndRenamesASavedTemplate()
        {
            // A saved template is the XML the chart wrote; the list and the rename only move it.
            _storage.SaveText("Mine", FolderType.ChartTemplates, "<ChartTemplate />");
            string renamedFrom = null, renamedTo = null;
            // The handler copies the event's names into locals, so the check after Rename can see
            // what was published.
            _events.GetEvent<ChartTemplateRenamedEvent>().Subscribe(e => { renamedFrom = e.OldName; renamedTo = e.NewName; });

            var before = _service.ListAll();
            // The list holds seven predefined entries but leaves out ForexJpTemplate, which the
            // second test shows Exists still finds.
            Assert.Equal(7, before.Count(e => e.IsPredefined));
            Assert.Contains(before, e => e.Key == ChartTemplateDefaultName.Default && e.IsPredefined);
            Assert.DoesNotContain(before, e => e.Key == ChartTemplateDefaultName.ForexJpTemplate);
            Assert.Equal("Mine", before.Single(e => !e.IsPredefined).Key);

            _service.Rename("Mine", "Yours");

            Assert.Equal(new[] { "Yours" }, _service.ListAll().Where(e => !e.IsPredefined).Select(e => e.Key).ToArray());
            Assert.False(_service.Exists("Mine"));
            // The text is unchanged, so the rename moved the saved XML without rewriting it.
            Assert.Equal("<ChartTemplate />", _storage.LoadText("Yours", FolderType.ChartTemplates));
            Assert.Equal(("Mine", "Yours"), (renamedFrom, renamedTo));
        }

        [Fact]
        public void PredefinedOrMissingTemplatesAreNotRenamed()
        {
            Assert.True(_service.Exists(ChartTemplateDefaultName.ForexJpTemplate));
            // Black is predefined, so it cannot be renamed.
            Assert.Throws<InvalidOperationException>(() => _service.Rename(ChartTemplateDefaultName.Black, "Copy"));
            Assert.Throws<InvalidOperationException>(() => _service.Rename("Missing", "Copy"));
        }

        private sealed class TempPathProvider : IPathProvider
        {
            public TempPathProvider(string root)
            {
                BrokerPath = root;
            }

            public string Brand => "Test";

            public bool IsPortable => false;

            public string BrokerPath { get; }

            public string LogsFolderPath => BrokerPath;

            public string ScheduledPackageFolderPath => BrokerPath;

            public string GetBrokerRelativePath(string path) => path;
        }
    }
}
