/*
 * Picks a row style from a result row's colour for the configured trade type. Red rows get
 * RedStyle, green rows get GreenStyle, and any other colour or any item that is not a result row
 * gets no style.
 */
using System.Windows;
using System.Windows.Controls;

using SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest;

namespace SolnoTix.TerminalModule.Views.Dialogs.BackTest
{
	public class ColorStyleSelector : StyleSelector
	{
		#region Properties

		public Style GreenStyle { get; set; }

		public Style RedStyle { get; set; }

		/// <summary>
		/// Passed to GetColor, so the same row can be styled differently for each trade type.
		/// </summary>
		public TradeType Type { get; set; }

		#endregion

		public override Style SelectStyle(object item, DependencyObject container)
		{
			var dataRow = item as ResultsPresentationDataRow;

			if (dataRow == null)
			{
				return null;
			}

			switch (dataRow.GetColor(Type))
			{
				case TextColor.Red:
					return RedStyle;
				case TextColor.Green:
					return GreenStyle;
				default:
					return null;
			}
		}
	}
}
