/*
 * Prism event whose payload pairs compilation results with the id of a code package. Both
 * constructors keep only the package's Id, not the package object.
 */
using System;
using CompilationResults = SolnoTix.Algo.Core.CompilationResults;
using SolnoTix.Charts.Services.CodeRepository;
using Microsoft.Practices.Prism.Events;

namespace IxneDor.Business.Events {
    public class PublishEventArgs {
        /// <summary>
        /// package must not be null; only its Id is read and stored.
        /// </summary>
        public PublishEventArgs(CompilationResults results, CodePackage package) {
            Results = results;
            Package = package.Id;
        }

        /// <summary>
        /// For packages of the studio's code repository, which come as <see cref="SolnoTix.Algo.Core.Interfaces.ICodePackage"/>.
        /// </summary>
        public PublishEventArgs(CompilationResults results, SolnoTix.Algo.Core.Interfaces.ICodePackage package) {
            Results = results;
            Package = package.Id;
        }

        public Guid Package { get; private set; }

        public CompilationResults Results { get; private set; }
    }

    public class PublishEvent : CompositePresentationEvent<PublishEventArgs> { }
}
