/*
 * Extension methods give IInteractionService ready-made save and open dialogs for a few file
 * types, each passing a fixed default extension and filter to ShowSaveDialog or ShowOpenDialog.
 * The chosen path reaches onResult only when the user confirms the dialog.
 */
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.Services.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.Views;
using SolnoTix.UI.Business.Events;
using SolnoTix.UI.Dialogs;
using SolnoTix.UI.ViewModels;
using SolnoTix.UI.ViewModels.Trading;
using SolnoTix.UI.Views.Dialogs;
using Microsoft.Practices.Prism.Events;
using JetBrains.Annotations;
using SolnoTix.Controls;
using System.Windows.Forms;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Monads;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using DialogResult = System.Windows.Forms.DialogResult;
using SolnoTix.UI.Enums;
using IxneDor;
using SolnoTix.UI.ViewModels.Automation;

namespace SolnoTix.UI.Business.Interaction
{
    public static class InteractionServiceExtensions
    {
        /// <summary>
        /// Shared by the open and save XML helpers, so both offer the same extension.
        /// </summary>
        public const string ExtensionXml = @"xml";
        /// <summary>
        /// Filter strings pair a description with a pattern, separated by a vertical bar, as the
        /// file dialogs expect.
        /// </summary>
        public const string FilterXml = @"Xml files (*.xml)|*.xml";

        /// <summary>
        /// The save dialog appends the png extension when the typed name lacks one.
        /// </summary>
        public static void ShowSavePngDialog(this IInteractionService interactionService, Action<string> onResult)
        {
            interactionService.ShowSaveDialog(onResult, "png", "Png files (*.png)|*.png");
        }

        public static void ShowOpenXmlDialog(this IInteractionService interactionService, Action<string> onResult)
        {
            interactionService.ShowOpenDialog(onResult, ExtensionXml, FilterXml);
        }

        public static void ShowSaveXmlDialog(this IInteractionService interactionService, Action<string> onResult)
        {
            interactionService.ShowSaveDialog(onResult, ExtensionXml, FilterXml);
        }

        /// <summary>
        /// Text files use the txt extension and a matching filter.
        /// </summary>
        public static void ShowSaveTextDialog(this IInteractionService interactionService, Action<string> onResult)
        {
            interactionService.ShowSaveDialog(onResult, "txt", "Text files (*.txt)|*.txt");
        }
    }
}
