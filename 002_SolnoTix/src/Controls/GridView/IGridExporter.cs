/*
 * Exports a RadGridView asynchronously with ExportSettings and prints it synchronously with
 * PrintSettings.
 */
using System.Threading.Tasks;
using Telerik.Windows.Controls;

namespace SolnoTix.Controls.GridView
{
    public interface IGridExporter
    {
        Task Export(RadGridView grid, ExportSettings settings);
        void Print(RadGridView grid, PrintSettings settings);
    }
}
