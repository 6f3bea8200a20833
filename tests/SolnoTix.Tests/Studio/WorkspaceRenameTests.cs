/*
 * Checks that a rename whose new file cannot be written leaves the old workspace file in place.
 * The storage answers calls by method name: LoadText returns an empty workspace document, SaveText
 * throws a disk-full IOException, and DeleteFile records its path. Rename must let the exception
 * out and never reach DeleteFile.
 */
using System.Collections.Generic;
using System.IO;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Logging;
using GALVENO.UI.Workspaces;
using Prism.Events;
using Xunit;

namespace SolnoTix.Tests.Studio
{
    /// <summary>
    /// Renaming a saved workspace (GALVENO WorkspaceService, which the studio registers and the
    /// terminal's workspace service derives from).
    /// </summary>
    public class WorkspaceRenameTests
    {
        [Fact]
        public void RenameKeepsTheOldFileWhenTheNewOneCannotBeWritten()
        {
            var deleted = new List<string>();
            var storage = Stand<IStorageService>.Make(call =>
            {
                switch (call.MethodName)
                {
                    case "LoadText":
                        return "<Workspace />";
                    case "SaveText":
                        throw new IOException("There is not enough space on the disk.");
                    case "DeleteFile":
                        deleted.Add((string)call.Args[0]);
                        return null;
                    // Every other storage member returns null.
                    default:
                        return null;
                }
            });
            // The last two dependencies are passed as null; Rename here works through storage
            // alone.
            var service = new WorkspaceService(new EventAggregator(), storage, new NullLogger(), null, null);

            Assert.Throws<IOException>(() => service.Rename("Trading", "Trading 2"));

            Assert.Empty(deleted);
        }
    }
}
