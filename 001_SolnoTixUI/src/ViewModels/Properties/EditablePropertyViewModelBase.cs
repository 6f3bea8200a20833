/*
 * Supplies an edit command and a restore-defaults command for a property page whose dialog is
 * chosen by the adapter type T. Edit opens that dialog through the interaction service. Restore
 * asks for confirmation and then calls SetDefaultState, which derived classes define.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.Adapters;

namespace SolnoTix.UI.ViewModels.Properties
{
    public abstract class EditablePropertyViewModelBase<T> : PropertyViewModelBase, IEditablePropertyViewModel
         where T : PropertyAdapterViewModel
    {
        #region Private Constants

        /// <summary>
        /// A resource key passed to the confirmation box, not the question text itself.
        /// </summary>
        private const string RestoreDefaultsQuestion = "Properties_Question_RestoreDefaults";

        #endregion

        #region Protected properties

        protected IInteractionService InteractionService { get; private set; }

        #endregion

        #region IEditablePropertyViewModel Members

        public IDelegateCommand EditCommand { get; private set; }
        public IDelegateCommand RestoreDefaultsCommand { get; private set; }

        #endregion

        #region Constructors

        protected EditablePropertyViewModelBase(IInteractionService interactionService)
        {
            InteractionService = interactionService;
            EditCommand = new DelegateCommandEx(OnEditExecuted);
            // Whether the command is enabled comes from the virtual CanRestoreDefaultsCommand, and
            // it is re-evaluated only when RaiseCanExecuteChanged is called, as after a confirmed
            // edit.
            RestoreDefaultsCommand = new DelegateCommandEx(OnRestoreDefaultsCommand, CanRestoreDefaultsCommand);
        }

        #endregion

        #region Overrides

        // Determine if restore defaults command is enabled (by default false)
        protected virtual bool CanRestoreDefaultsCommand()
        {
            return false;
        }

        // Called whenever the edit command is executed
        protected virtual void OnEditExecuted()
        {
            // The dialog result is a nullable bool, so a cancel or a null result leaves the
            // command state unchanged.
            if (InteractionService.ShowPropertiesDialog<T>() == true)
            {
                RestoreDefaultsCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns whether the user confirmed, so callers such as Restore in the grid view model
        /// can skip their own reset when the answer is no.
        /// </summary>
        public bool RestoreDefault()
        {
            bool restore = InteractionService.ShowConfirmationBoxForKey(RestoreDefaultsQuestion);

            if (restore)
            {
                SetDefaultState();
            }

            return restore;
        }

        #endregion

        #region Private Methods

        private void OnRestoreDefaultsCommand()
        {
            // The confirmation result is not needed when invoked from the command.
            RestoreDefault();
        }

        #endregion
    }
}
