using SolnoTix.Charts.Services.CodeRepository;
using Microsoft.Practices.Prism.Events;

namespace IxneDor.Business.Events {
    /// <summary>
    /// Carries the removed package to subscribers of PackageRemoveEvent.
    /// </summary>
    public class PackageRemoveEventArgs {
        public PackageRemoveEventArgs(CodePackage package) {
            Package = package;
        }

        public CodePackage Package { get; private set; }
    }

    /// <summary>
    /// A Prism event published when a code package is removed.
    /// </summary>
    public class PackageRemoveEvent : CompositePresentationEvent<PackageRemoveEventArgs> { }
}
