/*
 * Writes a text dump of the active window's visual tree to a diagnostic file each time an
 * AsyncFormSubmittedEvent is published while the feature is on. Start reads an on/off flag and
 * subscribes to the event, and Stop unsubscribes. The handler asks the interaction service for the
 * active window and appends a timestamped block built by GetControls. GetControls walks the visual
 * tree depth first, records the values of known input and display controls, and recurses into
 * everything else with a longer dash prefix.
 */
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Controls;
using Prism.Events;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    public class ActiveWindowControlTreeDiagnostics : DiagnosticsBase
    {
        private const string ActiveWindowControlTreeFileName = "ActiveWindowControlTree.txt";
        private const string Labelmarketname = "labelMarketName";
        private const string PrefixAppender = "-";
        private const string Prefix = "->";

        private readonly IEventAggregator _eventAggregator;
        private readonly IInteractionService _interactionService;
        /// <summary>
        /// Remembers whether Start subscribed, so that Stop unsubscribes only in that case.
        /// </summary>
        private bool _isActiveWindowControlTreeDiagnosticsEnabled;

        public ActiveWindowControlTreeDiagnostics(IStorageService storageService, IEventAggregator eventAggregator, IInteractionService interactionService) : base(storageService)
        {
            _eventAggregator = eventAggregator;
            _interactionService = interactionService;
        }

        public override void Start(object settings)
        {
            // The settings object must be a boxed bool; anything else makes the cast throw before
            // any subscription is made.
            _isActiveWindowControlTreeDiagnosticsEnabled = (bool)settings;
            if (_isActiveWindowControlTreeDiagnosticsEnabled)
                _eventAggregator.GetEvent<AsyncFormSubmittedEvent>().Subscribe(OnAsyncFormSubmited);

            base.Start(settings);
        }

        public override void Stop()
        {
            if (_isActiveWindowControlTreeDiagnosticsEnabled)
                _eventAggregator.GetEvent<AsyncFormSubmittedEvent>().Unsubscribe(OnAsyncFormSubmited);

            // Cleared after unsubscribing so that a second Stop does not try to unsubscribe again.
            _isActiveWindowControlTreeDiagnosticsEnabled = false;

            base.Stop();
        }

        private void OnAsyncFormSubmited(EventArgs obj)
        {
            var activeWindow = _interactionService.GetActiveWindow();

            // With no active window, nothing is written for that submission.
            if (activeWindow != null)
            {
                // Each entry is the invariant-culture timestamp (month first), a newline, the tree
                // text and a closing newline, added to the end of the same file.
                var data = $"{DateTime.Now.ToString(CultureInfo.InvariantCulture)}{Environment.NewLine}{GetControls(activeWindow, Prefix)}{Environment.NewLine}";
                StorageService.AppendText(ActiveWindowControlTreeFileName, FolderType.Diagnostic, data);
            }
        }

        private static string GetControls(DependencyObject element, string prefix)
        {
            var information = new ActiveWindowControlTreeBuilder(prefix);

            // Checks run in order and the first matching type wins, so a control deriving from an
            // earlier type gets that type's handling. Matched controls are recorded but not
            // descended into; only user controls and unmatched elements are walked further.
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);

                if (child is CiNumericUpDown) information.AddElement(child as CiNumericUpDown, x => x.Value.ToString(), RadRangeBase.ValueProperty);
                else if (child is CheckBox) information.AddElement(child as CheckBox, x => x.IsChecked.GetValueOrDefault().ToString(), ToggleButton.IsCheckedProperty);
                else if (child is CiDateTimePicker) information.AddElement(child as CiDateTimePicker, x => x.DateTimeText, RadDateTimePicker.DateTimeTextProperty);
                else if (child is ColoredPriceButton) information.AddElement(child as ColoredPriceButton, x => x?.Price?.PriceValue ?? string.Empty, ContentControl.ContentProperty);
                else if (child is TextBox) information.AddElement(child as TextBox, x => x.Text, TextBox.TextProperty);
                else if (child is TextBlock) information.AddElement(child as TextBlock, x => x.Text, TextBlock.TextProperty);
                else if (child is RadComboBox) information.AddElement(child as RadComboBox, x =>
                {
                    var result = string.Empty;
                    // A disabled box, or one with nothing in its selection box, is reported as an
                    // empty string.
                    if (x.IsEnabled && x.SelectionBoxItem != null)
                    {
                        result = Convert.ToString(x.SelectedValue);
                    }
                    return result;
                }, RadComboBox.TextProperty);

                else if (child is Telerik.Windows.Controls.Label)
                {
                    // The extra condition is true only for a visible label whose automation id
                    // equals labelMarketName.
                    information.AddElement(child as Telerik.Windows.Controls.Label, x => x.Content.ToString(), ContentControl.ContentProperty,
                        x => x.GetValue(AutomationProperties.AutomationIdProperty).ToString() == Labelmarketname && x.Visibility == Visibility.Visible);
                }
                else if (child is UserControl)
                {
                    // A user control gets a line with its full type name before its children,
                    // which other containers do not get.
                    information.AddLine(child.GetType().FullName);
                    // Each nesting level adds one dash in front: "->" for the window's children,
                    // "-->" one level down, "--->" below that.
                    information.AddText(GetControls(child, $"{PrefixAppender}{prefix}"));
                }
                else information.AddText(GetControls(child, $"{PrefixAppender}{prefix}"));
            }

            return information.ToString();
        }
    }
}
