/*
 * Adds shortcuts on the interaction service for common dialogs: object viewers, validation info
 * boxes and async confirmations. CanChangeSession publishes a before-change event so subscribers
 * can report running algorithms. When any subscriber asks for confirmation, it shows the algo
 * confirmation dialog and lets the session change go ahead only on an explicit OK.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.Services;
using GALVENO.UI.Interfaces;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Dialogs;
using SolnoTix.UI.ViewModels.Dialogs;
using SolnoTix.UI.Views.Dialogs;

namespace SolnoTix.TerminalModule.ViewModels.Helpers
{
    public static class InteractionServiceExtensions
    {

        public static void ShowObject(this IInteractionService interactionService, object value)
        {
            interactionService.ShowDialog<ObjectView, ObjectViewModel>(model => model.Item = value);
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public static void ShowValidation(this IInteractionService interactionService, ValidateException ex)
        {
            // A validation exception without arguments passes an empty argument array rather than
            // null to the info box.
            interactionService.ShowInfoBox(ex.LocalizationKey, ex.Arguments ?? ArrayUtility<object>.Empty);
        }

        public static void ShowAsyncConfirmation(this IInteractionService interactionService, IAsyncViewModel model, bool showModal = false)
        {
            interactionService.ShowAsyncDialog<ConfirmationView>(model, showModal);
        }

        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static void ShowAsyncConfirmation<TModel>(this IInteractionService interactionService, bool showModal = false) where TModel : IAsyncViewModel
        {
            // Passes no model instance, only the view-model type, to the dialog call.
            interactionService.ShowAsyncDialog<ConfirmationView, TModel>(null, showModal);
        }

        public static bool CanChangeSession(this IInteractionService interactionService, BeforeSessionChangingEvent changingEvent)
        {
            var beforeArgs = new BeforeSessionChangingEventArgs();
            // Subscribers fill the same args object synchronously during Publish, so
            // IsConfirmationRequired and the lists are read only after it returns.
            changingEvent.Publish(beforeArgs);
            if (beforeArgs.IsConfirmationRequired)
            {
                // The runtime type name of the event becomes the localization prefix, so each
                // session event gets its own title and button text. A null or false dialog result
                // both cancel the change.
                return interactionService.ShowDialog<AlgoConfirmationView, AlgoConfirmationViewModel>(
                    viewModel => viewModel.Init(beforeArgs, changingEvent.GetType().Name)) == true;
            }
            return true;
        }

        /// <summary>
        /// Runs the callback only when the user confirms; on cancel nothing happens.
        /// </summary>
        public static void ShowConfirmationBoxForKey(this IInteractionService interactionService, string resourceKey, Action onOkResult)
        {
            if (interactionService.ShowConfirmationBoxForKey(resourceKey))
            {
                onOkResult();
            }
        }
    }
}
