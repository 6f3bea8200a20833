namespace GALVENO.UI.Behaviors.Eventing
{
    /// <summary>
    /// The aspect named by <see cref="IxneDor.ExportWeakEventAspectAttribute"/> for classes whose
    /// events are bridged through weak references.
    /// </summary>
    public sealed class WeakEventBridgeAspect
    {
    }
}
