namespace GALVENO.UI.Interfaces
{
	/// <summary>
	/// The application's main window (shell), which the bootstrapper shows and the view factory
	/// hands out.
	/// </summary>
	public interface IShellView
	{
	}
}
