/*
 * Compiles a C# package whose source has a syntax error through a CompilerService and checks what
 * the publish event carries: the test expects Compile to return null and the event to name the
 * package's id, a failed result and an error on the broken line. The service is built with an
 * event aggregator, a file system, the compiler and DomainReflection, which answers every
 * reflection call from the test's own AppDomain.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using CydaFen.DeveloperModule.Business.Compilation;
using CydaFen.DeveloperModule.Business.Events;
using GALVENO.Services;
using GALVENO.Services.Interfaces;
using Prism.Events;
using SolnoTix.Algo.Core;
using SolnoTix.Charts.Services.CodeRepository;
using Xunit;
using CodePackage = SolnoTix.Algo.Core.CodePackage;
using PublishEventArgs = IxneDor.Business.Events.PublishEventArgs;

namespace SolnoTix.Tests.Studio
{
    /// <summary>
    /// The studio's compile command: a package's source compiled by the CompilerService, whose
    /// results go out with the PublishEvent that the error list and output views read.
    /// </summary>
    public class StudioCompilerTests
    {
        [Fact]
        public void CompileErrorIsPublishedWithItsLine()
        {
            var aggregator = new EventAggregator();
            PublishEventArgs published = null;
            // Each publish overwrites the captured args, so the assertions below read the last
            // event raised during Compile.
            aggregator.GetEvent<PublishEvent>().Subscribe(e => published = e);
            var service = new CompilerService(aggregator, null, new FileSystem(), new DomainReflection(), new Compiler(),
                new CompileStrategyProvider(null, null));
            // The source's third line, "int x = ;", has no initializer, so the expected error line
            // is 3.
            var package = new CodePackage { Title = "Broken", Code = "public class Broken\n{\n  int x = ;\n}\n" };

            Assert.Null(service.Compile(package));

            Assert.NotNull(published);
            Assert.Equal(package.Id, published.Package);
            Assert.False(published.Results.IsSuccess);
            Assert.Contains(published.Results.Errors.Cast<CompilerError>(), e => !e.IsWarning && e.Line == 3);
        }

        /// <summary>
        /// The assemblies of the test's own domain (the studio reads its domain the same way).
        /// </summary>
        private sealed class DomainReflection : IReflectionService
        {
            /// <summary>
            /// LoadFrom loads the file into the running domain before its types are read.
            /// </summary>
            public Type[] GetAssemblyTypesFrom(string fileName) => Assembly.LoadFrom(fileName).GetTypes();

            /// <summary>
            /// Always false, so the service never asks for a reload.
            /// </summary>
            public bool AssembliesNeedToBeReloaded() => false;

            public Assembly GetEntryAssembly() => Assembly.GetEntryAssembly();

            public Assembly GetExecutingAssembly() => Assembly.GetExecutingAssembly();

            public Type GetTypeFromProgramId(string id) => Type.GetTypeFromProgID(id);

            public Assembly[] GetDomainAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public Assembly LoadAssembly(string path) => Assembly.LoadFrom(path);
        }
    }
}
