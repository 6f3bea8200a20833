/*
 * Builds the shell control, and panel controls from panel info and a workspace.
 */
using IxneDor.Business.Storage;
using System.Windows.Controls;

namespace GALVENO.UI.Interfaces
{
	public interface IViewFactory
	{
		Control CreateView(PanelInfo info, Workspace workspace);
		Control CreateShell();
	}
}
