/*
 * Runs environment export, import, backup and pruning against a throwaway folder tree, then checks
 * what ends up on disk or inside the package. Each test gives its PathProvider a fresh brand so
 * its files sit under their own BrokerPath. The storage, path-builder, package and migration
 * services are wired into an IxneDor container or built directly. The session and migration
 * service are answered by Stand, a RealProxy driven by a function of the member name. So a test
 * can switch the logged-in user by reassigning a captured variable. Tests that write files delete
 * the branded tree, and the package where there is one, in finally, even after a failed assertion.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using GALVENO.UI.Interfaces;
using IxneDor.Interfaces;
using IxneDor.Logging;
using LightInject;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode;
using SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// Environment export and import: the export dialog's chosen folders through IDiagnosticCommands and
    /// MigrationService as the terminal module registers them, then the package scheduled as the import dialog
    /// does and applied as the next start does, under another login. The module's service step names WPF types
    /// and does not load under Mono, so its storage and migration lines are repeated here; the session answers
    /// through a proxy.
    /// </summary>
    public class EnvironmentMigrationTests
    {
        [Fact]
        public void TwoChosenFoldersOfOneUserAreImportedIntoTheFoldersOfAnotherLogin()
        {
            // A new GUID in the brand keeps BrokerPath unique per run, so repeated runs do not
            // share files; the finally block deletes everything under that path.
            var paths = new PathProvider { Brand = "Test" + Guid.NewGuid().ToString("N"), IsPortable = true };
            var package = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            // The session lambda captures this variable rather than its value, so reassigning it
            // later switches the login without registering anything again.
            var user = "bob";
            try
            {
                var container = new IxneDor.Container();
                // Calls the module's private registration step by reflection so
                // IDiagnosticCommands comes from the module's own wiring; if that method is
                // renamed, GetMethod returns null and this line throws.
                typeof(SolnoTix.TerminalModule.Module).GetMethod("RegisterDiagnosticMode", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(new SolnoTix.TerminalModule.Module(container, null), null);
                container.Register<IPredefinedUserPathBuilder, PredefinedUserPathBuilder>();
                container.Register<IStorageService, StorageService>();
                container.Register<IMigrationService, MigrationService>();
                // The unnamed IPathBuilder is the per-user builder and the named GlobalPathBuilder
                // the plain one; per-container lifetime makes each resolution share one instance.
                container.Register<IPathBuilder, SolnoTix.Services.Storage.PathBuilder.UserPathBuilder>(new PerContainerLifetime());
                container.Register<IPathBuilder, PathBuilder>("GlobalPathBuilder", new PerContainerLifetime());
                container.Register<IFileSystem, FileSystem>(new PerContainerLifetime());
                container.Register<IPackageFactory, PackageFactory>(new PerContainerLifetime());
                container.RegisterInstance<IPathProvider>(paths);
                container.RegisterInstance<ILogger>(new NullLogger());
                // Null factories satisfy constructor dependencies without real implementations;
                // any call that reached one would meet null.
                container.Register<IApplication>(factory => null);
                // Any member whose name ends in UserName, including the get_UserName accessor,
                // answers the current value of user; every other member gets null or its value
                // type's default.
                container.RegisterInstance(Stand<ISession>.Make(name => name.EndsWith("UserName") ? user : null));
                container.Register<IAlgorithmRepository>(factory => null);
                container.Register<IInteractionService>(factory => null);
                container.Register<IRequestQueue>(factory => null, "SingleThreadRequestQueue");
                container.Register<IServiceFactory>(factory => container);

                // The version a package carries comes from the WPF application, which does not load under Mono.
                container.Decorate<IMigrationService>((factory, service) =>
                {
                    // Decorate applies on each resolution, so every IMigrationService resolved
                    // from this container carries the fixed version.
                    typeof(MigrationService).GetField("_appVersion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, new Lazy<string>(() => "4.2"));
                    return service;
                });

                var storage = container.GetInstance<IStorageService>();
                storage.SaveText("Main.xml", FolderType.UserSettings, "layout");
                storage.SaveText("Euro.xml", FolderType.Alerts, "alert");
                // ChartTemplates is left out of the export below, so this file must not reach the
                // other login.
                storage.SaveText("Day.xml", FolderType.ChartTemplates, "not chosen");
                container.GetInstance<IDiagnosticCommands>().ExportEnvironment(new[] { FolderType.Alerts, FolderType.UserSettings }, package);

                // Alice's own Main.xml gets different content, so the Replace resolution is seen
                // to overwrite it rather than keep hers.
                user = "alice";
                storage.SaveText("Main.xml", FolderType.UserSettings, "a longer layout of her own");
                var migration = container.GetInstance<IMigrationService>();
                Assert.True(migration.IsPackageSupported(package));
                migration.SchedulePackageForImport(user, package, ConflictResolutionType.Replace, FolderType.Alerts, FolderType.UserSettings);
                migration.ImportScheduledPackage();

                // Read back as alice: her layout is replaced by bob's, his alert arrives, and the
                // unchosen template stays absent.
                Assert.Equal("layout", storage.LoadText("Main.xml", FolderType.UserSettings));
                Assert.Equal("alert", storage.LoadText("Euro.xml", FolderType.Alerts));
                Assert.Null(storage.LoadText("Day.xml", FolderType.ChartTemplates));
            }
            finally
            {
                // File.Delete does not throw for a missing file, so cleanup still works when the
                // export failed before writing the package.
                File.Delete(package);
                if (Directory.Exists(paths.BrokerPath))
                {
                    Directory.Delete(paths.BrokerPath, true);
                }
            }
        }

        [Fact]
        public void AnEnvironmentBackupPackagesAFileOfEachOfItsFolders()
        {
            var paths = new PathProvider { Brand = "Test" + Guid.NewGuid().ToString("N"), IsPortable = true };
            var package = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            try
            {
                // Only what ExportPackage needs is registered here: no diagnostic commands,
                // storage service or session.
                var container = new IxneDor.Container();
                container.Register<IPredefinedUserPathBuilder, PredefinedUserPathBuilder>();
                container.Register<IMigrationService, MigrationService>();
                container.Register<IPathBuilder, PathBuilder>("GlobalPathBuilder", new PerContainerLifetime());
                container.Register<IFileSystem, FileSystem>(new PerContainerLifetime());
                container.Register<IPackageFactory, PackageFactory>(new PerContainerLifetime());
                container.RegisterInstance<IPathProvider>(paths);
                container.RegisterInstance<ILogger>(new NullLogger());
                container.Register<IApplication>(factory => null);
                container.Register<IAlgorithmRepository>(factory => null);
                container.Decorate<IMigrationService>((factory, service) =>
                {
                    typeof(MigrationService).GetField("_appVersion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, new Lazy<string>(() => "4.2"));
                    return service;
                });

                // Each file is named after its FolderType, so the package listing can be matched
                // by file name alone.
                var folders = new[] { FolderType.Data, FolderType.ThemesMetadata, FolderType.Logs, FolderType.Crash };
                foreach (var folder in folders)
                {
                    // File.WriteAllText does not create directories, so this relies on
                    // GetFolderPath returning a folder that exists.
                    File.WriteAllText(Path.Combine(container.GetInstance<IPathBuilder>("GlobalPathBuilder").GetFolderPath(folder), folder + ".txt"), "x");
                }

                // BackupEnvironmetRequest's own step reads the global settings, a WPF type, so its call is repeated here.
                container.GetInstance<IMigrationService>().ExportPackage("bob", package, folders);

                using (var backup = container.GetInstance<IPackageFactory>().OpenRead(package))
                {
                    // Parts are compared by file name only, so the folder layout inside the
                    // package does not affect the assertion.
                    var names = backup.GetParts(p => true).Select(p => Path.GetFileName(p.Path)).ToArray();
                    Assert.All(folders, folder => Assert.Contains(folder + ".txt", names));
                }
            }
            finally
            {
                File.Delete(package);
                if (Directory.Exists(paths.BrokerPath))
                {
                    Directory.Delete(paths.BrokerPath, true);
                }
            }
        }

        [Fact]
        public void ALoginsBackupPruningKeepsTheNewestBesideAnOlderBackupOfTheSameDay()
        {
            var paths = new PathProvider { Brand = "Test" + Guid.NewGuid().ToString("N"), IsPortable = true };
            try
            {
                var fileSystem = new FileSystem();
                var storage = new StorageService(new PathBuilder(fileSystem, paths), fileSystem);
                // Built by hand with no container; CreateEnvironmentPackage receives this storage
                // directly.
                var folder = storage.PathBuilder.GetFolderPath(FolderType.ServerRootBackup);
                // 08:45 under the name of the earlier versions, then 09:15 of the same day.
                File.WriteAllText(Path.Combine(folder, "backup_2024061545.zip"), "x");
                File.WriteAllText(Path.Combine(folder, "backup_202406150915.zip"), "x");

                // Room for one more of at most two backups: the older one goes.
                Stand<IMigrationService>.Make(name => null).CreateEnvironmentPackage(storage, "bob", 2);

                // Only the 09:15 file may remain, which shows both name forms are counted toward
                // the limit of two and the older one is removed.
                Assert.Equal(new[] { "backup_202406150915.zip" }, storage.ListFiles(FolderType.ServerRootBackup, "backup_*.zip", true));
            }
            finally
            {
                if (Directory.Exists(paths.BrokerPath))
                {
                    Directory.Delete(paths.BrokerPath, true);
                }
            }
        }

        [Fact]
        public void ReplaceUserRetargetsAUsersFolderAtTheStartAndLeavesAFileOfThatName()
        {
            // The builder uses a default PathProvider; only its path rewriting is exercised, with
            // alice as the target user.
            var builder = new PredefinedUserPathBuilder(new FileSystem(), new PathProvider()) { UserName = "alice" };

            Assert.Equal(@"Users\alice\Alerts\Euro.xml", builder.ReplaceUser(@"Users\bob\Alerts\Euro.xml"));
            // A path that merely ends in Users, with no user segment at its start, comes back
            // unchanged.
            Assert.Equal(@"Logs\Users", builder.ReplaceUser(@"Logs\Users"));
        }

        /// <summary>
        /// An interface answered by a function of the member's name; members it leaves unanswered give the
        /// default of their type.
        /// </summary>
        private sealed class Stand<T> : RealProxy
        {
            /// <summary>
            /// Receives the member name, accessor names such as get_UserName included; a null
            /// answer falls back to a default in Invoke.
            /// </summary>
            private readonly Func<string, object> _answer;

            private Stand(Func<string, object> answer) : base(typeof(T))
            {
                _answer = answer;
            }

            public static T Make(Func<string, object> answer)
            {
                // Casts the transparent proxy to T; every call on it is routed to Invoke below.
                return (T)new Stand<T>(answer).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var returnType = ((MethodInfo)call.MethodBase).ReturnType;
                // For a non-void value type a null answer becomes the Activator default, such as
                // false for bool or 0 for int, because null cannot stand for a value type. Void
                // and reference types get null.
                var result = _answer(call.MethodName) ?? (returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null);
                // The ReturnMessage carries no out arguments, so the proxied members are answered
                // only through their return values.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
