/*
 * Wraps one Profile as a list row with delete, edit and set-default commands. Every command is
 * disabled for assisted profiles, and delete is also disabled for the default profile. Delete asks
 * the user to confirm and calls the advisor service only when the profile has an id. Set-default
 * marks the profile in place and saves it through the same service.
 */
using IxneDor.Core;
using IxneDor.Tasks;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Views;
using SolnoTix.TerminalModule.Views.Dialogs;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class ProfileViewModel : ItemModel<Profile>
    {
        #region Definitions

        internal const string ProfilemanagerDeleteConfirmationKey = "ProfileManager_DeleteConfirmation";

        #endregion

        #region Data Members

        private readonly IInteractionService _interactionService;

        private readonly ITradingAdvisorService _tradingAdvisorService;

        #endregion

        #region Properties

        public IAsyncCommand DeleteProfileCommand { get; }

        public IDelegateCommand EditProfileCommand { get; }

        public IAsyncCommand SetDefaultCommand { get; }

        #endregion

        #region Construction

        /// <summary>
        /// The profile's Name is passed to the base as the row name. OnDeleteProfileCommand later
        /// reads it back as Name for the confirmation text.
        /// </summary>
        public ProfileViewModel(
            Profile value,
            IInteractionService interactionService,
            ITradingAdvisorService tradingAdvisorService) : base(value.Name, value)
        {
            _interactionService = interactionService;
            _tradingAdvisorService = tradingAdvisorService;

            DeleteProfileCommand = new AsyncCommand(OnDeleteProfileCommand, CanDeleteProfileCommand);
            EditProfileCommand = new DelegateCommandEx(OnEditProfileCommand, CanCommandExecute);
            SetDefaultCommand = new AsyncCommand(OnSetDefaultCommand, CanCommandExecute);
        }

        #endregion

        #region Commands

        private System.Threading.Tasks.Task OnDeleteProfileCommand()
        {
            var profileId = Value.Id;

            // With no id, the confirmation box is never shown. In that case, or if the user
            // declines, a completed task is returned so the async command finishes at once without
            // deleting anything.
            return !profileId.HasValue ||
                   !_interactionService.ShowConfirmationBoxForKey(ProfilemanagerDeleteConfirmationKey, Name)
                ? TaskHelper.CompletedTask
                : _tradingAdvisorService.DeleteProfile(profileId.Value);
        }

        private void OnEditProfileCommand()
        {
            _interactionService.ShowDialog<ProfileEditorView, ProfileEditorViewModel>(model => model.Init(Value));
        }

        private System.Threading.Tasks.Task OnSetDefaultCommand()
        {
            // IsDefault is set on this row's own Profile object, and the whole profile is then
            // sent to SaveProfile.
            Value.IsDefault = true;

            return _tradingAdvisorService.SaveProfile(Value);
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// Delete adds one rule to the shared checks: the default profile cannot be deleted. Edit
        /// and set-default use only CanCommandExecute.
        /// </summary>
        private bool CanDeleteProfileCommand() => CanCommandExecute() && !Value.IsDefault;

        private bool CanCommandExecute()
        {
            return Value != null && !Value.IsAssisted;
        }

        #endregion
    }
}
