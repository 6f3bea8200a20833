/*
 * Shortcuts on IInteractionService that open file dialogs preset for PNG, XML or text files. Each
 * passes a default extension and a "description|pattern" filter, and forwards the caller's
 * callback, which receives the chosen path.
 */
using GALVENO.UI.Interfaces;
using System;

namespace SolnoTix.Controls.Services
{
    public static class InteractionServiceExtensions
    {
        /// <summary>
        /// The XML extension and filter are public constants, so other code can build matching
        /// dialogs.
        /// </summary>
        public const string ExtensionXml = "xml";
        public const string FilterXml = "Xml files (*.xml)|*.xml";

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

        public static void ShowSaveTextDialog(this IInteractionService interactionService, Action<string> onResult)
        {
            interactionService.ShowSaveDialog(onResult, "txt", "Text files (*.txt)|*.txt");
        }
    }
}
