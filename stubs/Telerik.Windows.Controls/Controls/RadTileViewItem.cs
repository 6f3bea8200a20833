// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the tile view item.
namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A tile of a tile view.
    /// </summary>
    public class RadTileViewItem : ContentControl
    {
        /// <summary>
        /// Position of the tile among the tiles.
        /// </summary>
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(nameof(Position), typeof(int), typeof(RadTileViewItem));

        /// <summary>
        /// Position of the tile among the tiles.
        /// </summary>
        public int Position
        {
            get => (int)this.GetValue(PositionProperty);
            set => this.SetValue(PositionProperty, value);
        }
    }
}
