using System.Linq;
using System.Reflection;
using System.Windows.Media;

namespace SolnoTix.UI.ViewModels.Dialogs
{
	/// <summary>
	/// The font dialog's shared colour palette: the named WPF brushes.
	/// </summary>
	public class ChooseFontViewModel
	{
		/// <summary>
		/// Every named brush of <see cref="Brushes"/>, in declaration order.
		/// </summary>
		public static readonly NamedBrush[] NamedBrushes = typeof(Brushes)
			.GetProperties(BindingFlags.Public | BindingFlags.Static)
			.Select(p => new NamedBrush(p.Name, (Brush)p.GetValue(null, null)))
			.ToArray();

		/// <summary>
		/// A palette entry: a brush and its name.
		/// </summary>
		public class NamedBrush
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="NamedBrush"/> class.
			/// </summary>
			public NamedBrush(string name, Brush brush)
			{
				this.Name = name;
				this.Brush = brush;
			}

			/// <summary>
			/// Gets the colour's name.
			/// </summary>
			public string Name { get; private set; }

			/// <summary>
			/// Gets the brush.
			/// </summary>
			public Brush Brush { get; private set; }

			/// <inheritdoc />
			public override string ToString()
			{
				return this.Name;
			}
		}
	}
}
