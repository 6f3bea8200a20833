/*
 * Supplies a position for a browser as a WPF point.
 */
using System.Windows;

namespace GALVENO.UI.Interfaces
{
	public interface IBrowserPositionProvider
	{
		Point GetPosition();
	}
}
