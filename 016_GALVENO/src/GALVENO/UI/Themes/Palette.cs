/*
 * Holds the six brushes that ThemeRegistry.SetPaletteResources rebuilds from the active Telerik
 * palette on each theme load, so views can reach the theme colors through one object. Each setter
 * stores its value through the base class Set helper.
 */
using System.Windows.Media;
using IxneDor.Core;

namespace GALVENO.UI.Themes
{
	public class Palette : ObjectBase
	{
		#region Fields

		private Brush _invertedBrush;
		private Brush _mainBrush;
		private Brush _borderBrush;
		private Brush _disabledBorderBrush;
		private Brush _accentBrush;
		private Brush _accentMainBrush;

		#endregion

		#region Properties

		public Brush InvertedBrush
		{
			get { return _invertedBrush; }
			set { Set(ref _invertedBrush, value); }
		}

		public Brush MainBrush
		{
			get { return _mainBrush; }
			set { Set(ref _mainBrush, value); }
		}

		public Brush BorderBrush
		{
			get { return _borderBrush; }
			set { Set(ref _borderBrush, value); }
		}

		public Brush DisabledBorderBrush
		{
			get { return _disabledBorderBrush; }
			set { Set(ref _disabledBorderBrush, value); }
		}

		public Brush AccentBrush
		{
			get { return _accentBrush; }
			set { Set(ref _accentBrush, value); }
		}

		public Brush AccentMainBrush
		{
			get { return _accentMainBrush; }
			set { Set(ref _accentMainBrush, value); }
		}
		#endregion
	}
}
