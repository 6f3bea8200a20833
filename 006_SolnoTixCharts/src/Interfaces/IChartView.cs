/*
 * Abstracts the chart view: its frame area, its WPF cursor, typed child lookup and rendering to a
 * System.Drawing image.
 */
using System.Drawing;
using System.Windows.Input;

namespace SolnoTix.Charts.Interfaces
{
    public interface IChartView
    {
        IFrameArea FrameArea { get; }
        Cursor Cursor { get; set; }
        T GetChildren<T>();
        Image ToImage();
    }
}
