// Stand-in for Prism.Core: Prism.Events.DelegateReference.
namespace Prism.Events
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Holds a delegate strongly, or weakly through its target so the subscriber can be collected.
    /// </summary>
    public class DelegateReference : IDelegateReference
    {
        private readonly Delegate _delegate;
        private readonly WeakReference _weakTarget;
        private readonly MethodInfo _method;
        private readonly Type _delegateType;

        /// <summary>
        /// Creates the reference; with keepReferenceAlive false only a weak reference to the
        /// delegate's target is kept.
        /// </summary>
        public DelegateReference(Delegate @delegate, bool keepReferenceAlive)
        {
            if (@delegate == null)
            {
                throw new ArgumentNullException(nameof(@delegate));
            }

            // A static method has no target to hold, so it is kept as it is.
            if (keepReferenceAlive || @delegate.Target == null)
            {
                _delegate = @delegate;
            }
            else
            {
                _weakTarget = new WeakReference(@delegate.Target);
                _method = @delegate.GetMethodInfo();
                _delegateType = @delegate.GetType();
            }
        }

        /// <inheritdoc />
        public Delegate Target
        {
            get
            {
                if (_delegate != null)
                {
                    return _delegate;
                }

                var target = _weakTarget.Target;
                return target == null ? null : _method.CreateDelegate(_delegateType, target);
            }
        }
    }
}
