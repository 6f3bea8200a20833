/*
 * Declares two CiPubSubEvent types. One carries a view model together with an optional state
 * object, and the other carries a Workspace. The model and state can be set only through the
 * constructor.
 */
namespace GALVENO.UI.Events
{
    using System;
    using IxneDor.Business.Storage;
    using GALVENO.Services.CiPrism;
    using GALVENO.UI.Interfaces;

    public class RestoreViewModelStateEventArgs : EventArgs
    {
        public IViewModelBase Model { get; private set; }
        public object State { get; private set; }

        /// <summary>
        /// When the caller omits state, State is null, so handlers must accept a model that has no
        /// state attached.
        /// </summary>
        public RestoreViewModelStateEventArgs(IViewModelBase model, object state = null)
        {
            Model = model;
            State = state;
        }
    }

    public class RestoreViewModelStateEvent : CiPubSubEvent<RestoreViewModelStateEventArgs>
    {
    }

    public class RestoreWorkspaceEvent : CiPubSubEvent<Workspace>
    {
    }
}
