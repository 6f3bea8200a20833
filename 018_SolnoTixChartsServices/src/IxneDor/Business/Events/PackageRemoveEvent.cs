/*
 * Prism composite event whose subscribers receive a PackageRemoveEventArgs payload.
 */
using SolnoTix.Charts.Services.CodeRepository;
using Microsoft.Practices.Prism.Events;
using SolnoTix.Charts.Services.Events;

namespace IxneDor.Business.Events {
    public class PackageRemoveEvent : CompositePresentationEvent<PackageRemoveEventArgs> { }
}
