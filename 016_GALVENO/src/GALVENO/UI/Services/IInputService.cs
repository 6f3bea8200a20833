/*
 * Wraps key state queries and mouse capture behind an interface.
 */
using System.Windows;
using System.Windows.Input;

namespace GALVENO.UI.Services
{
	public interface IInputService
	{
		bool IsKeyDown(Key key);
		bool MouseCapture(IInputElement element);
	}
}
