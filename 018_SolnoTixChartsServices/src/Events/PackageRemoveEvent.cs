/*
 * Defines a pub-sub event whose payload carries the code package being removed; the package is set
 * once in the constructor and is read-only after that.
 */
using SolnoTix.Algo.Core.Interfaces;
using GALVENO.Services.CiPrism;

namespace SolnoTix.Charts.Services.Events
{
    public class PackageRemoveEventArgs
    {
        public PackageRemoveEventArgs(ICodePackage package)
        {
            Package = package;
        }

        public ICodePackage Package { get; }
    }

    public class PackageRemoveEvent : CiPubSubEvent<PackageRemoveEventArgs>
    {
    }
}
