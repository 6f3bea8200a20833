/*
 * Declares a save event whose payload holds the view models to save, the GetStateAction to apply
 * to them and an optional Workspace. It also declares a second event that carries only a
 * Workspace. All payload properties can be set only through the constructors.
 */
namespace GALVENO.UI.Events
{
    using System;
    using IxneDor.Business.Storage;
    using GALVENO.Services.CiPrism;
    using GALVENO.UI.Interfaces;

    public class SaveViewModelStateEventArgs : EventArgs
    {
        public IViewModelBase[] Models { get; private set; }

        public GetStateAction SaveAction { get; private set; }

        public Workspace Workspace { get; private set; }

        /// <summary>
        /// Wraps the single model in a one-element array, so handlers always see Models as an
        /// array; Workspace is left null.
        /// </summary>
        public SaveViewModelStateEventArgs(
            IViewModelBase model,
            GetStateAction saveAction)
            : this(new[] { model }, saveAction)
        {
        }

        public SaveViewModelStateEventArgs(
            IViewModelBase[] models, 
            GetStateAction saveAction, 
            Workspace workspace = null)
        {
            Models = models;
            SaveAction = saveAction;
            Workspace = workspace;
        }
    }

    public class SaveViewModelStateEvent : CiPubSubEvent<SaveViewModelStateEventArgs>
    {
    }

    public class SaveWorkspaceEvent : CiPubSubEvent<Workspace>
    {
    }
}
