/*
 * Asks for a workspace name and accepts it only if it is non-blank, passes the workspace service's
 * validation and differs from every existing name. Existing names are copied once at construction.
 * On submit the name is trimmed and checked through GetErrorText, which turns exceptions into
 * messages. Any problem shows an error box and keeps the dialog open; otherwise DialogResult
 * becomes true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoTix;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using SolnoTix.TerminalModule.Views.Docking;
using GALVENO.UI.ViewModels.Dialogs;
using Prism.Events;
using IWorkspaceService = GALVENO.UI.Interfaces.IWorkspaceService;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class WorkspaceNameViewModel : DialogViewModel
    {
        private readonly IWorkspaceService _workspaceService;
        private readonly IInteractionService _interactionService;
        private readonly ILogger _logger;
        private string _name = string.Empty;
        private bool _isTextBoxVisible;
        internal const string InvalidNameKey = "WorkspaceManagement_NameDialog_InvalidName";
        internal const string WorkspaceAlreadyExistsKey = "WorkspaceManagement_WorkspaceAlreadyExists";
        internal const string WorkspaceNameIsToLong = "MainMenu_View_Workspaces_WorkspaceNameIsToLong";
        /// <summary>
        /// Snapshot taken in the constructor; workspaces added afterwards are not in it.
        /// </summary>
        private readonly IEnumerable<string> _workspaceNames;

        public bool IsTextBoxVisible
        {
            get { return _isTextBoxVisible; }
            set { Set(ref _isTextBoxVisible, value); }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                Set(ref _name, value);
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        public IEnumerable<string> WorkspaceNames
        {
            get { return _workspaceNames; }
        }

        public override GALVENO.UI.Core.ViewType ViewType
        {
            get { return TerminalDialogViews.WorkspaceName; }
        }

        public WorkspaceNameViewModel(
            Business.Workspaces.ITerminalWorkspaceService workspaceService, 
            IInteractionService interactionService,
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            ILogger logger)
            : base(localizationRegistry, eventAggregator)
        {
            // The service and the interaction service are checked for null; the logger is not.
            if (workspaceService == null)
            {
                throw new ArgumentNullException("workspaceService");
            }

            if (interactionService == null)
            {
                throw new ArgumentNullException("interactionService");
            }

            // ToArray fixes the list at construction rather than querying the service on each
            // check.
            _workspaceNames = workspaceService.GetWorkspaces().Select(e => e.Name).ToArray();
            _workspaceService = workspaceService;
            _interactionService = interactionService;
            _logger = logger;
        }

        protected override bool CanSubmit()
        {
            // A blank or whitespace-only name keeps submit disabled.
            return base.CanSubmit() && !string.IsNullOrWhiteSpace(Name);
        }

        protected override void OnSubmit()
        {
            // Written back through the setter so the box and the later checks both use the trimmed
            // text, for example "  Main " becomes "Main".
            Name = Name.Trim();
            var error = GetErrorText();

            if (!string.IsNullOrWhiteSpace(error))
            {
                _interactionService.ShowErrorBox(error);
                return;
            }

            // Plain string equality is case-sensitive, so "main" does not clash with "Main".
            if (WorkspaceNames.Any(o => o == Name))
            {
                _interactionService.ShowErrorBox(GetString(WorkspaceAlreadyExistsKey, Name));
                return;
            }
                         
            DialogResult = true;
        }

        /// <summary>
        /// Returns null when the name is valid. A false result or an ArgumentException gives the
        /// invalid-name text, and PathTooLongException gives the too-long text. Any other exception
        /// returns its own message. Every caught exception is logged at Info level with the name.
        /// </summary>
        private string GetErrorText()
        {
            try
            {
                if (_workspaceService.ValidateName(Name) == false)
                {
                    return GetString(InvalidNameKey);
                }
            }
            catch (ArgumentException e)
            {
                _logger.Info("Invalid workspace name {0} \n {1}", Name, e);
                return GetString(InvalidNameKey);
            }
            catch (System.IO.PathTooLongException e)
            {
                _logger.Info("Invalid workspace name {0} \n {1}", Name, e);
                return GetString(WorkspaceNameIsToLong);
            }
            catch (Exception e)
            {
                _logger.Info("Invalid workspace name {0} \n {1}", Name, e);
                // Unexpected failures show the exception's raw message rather than a localized
                // one.
                return e.Message;
            }

            return null;
        }
    }
}
