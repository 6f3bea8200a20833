/*
 * Prints a System.Drawing Image, previews it or writes it to a file, and opens the print and page
 * setup dialogs.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace SolnoTix.UI.Business.Printing
{
    public interface IPrintingService
    {
        void ShowPrintPreviewDialog(Image image, string documentName);
        void PrintImage(Image image, string documentName);
        void ShowPrintSetupDialog();
        void ShowPageSetupDialog();
        void PrintToFile(string fileName, string title, Image image);
    }
}
