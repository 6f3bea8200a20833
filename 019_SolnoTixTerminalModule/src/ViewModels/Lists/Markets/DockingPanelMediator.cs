/*
 * Base mediator whose OnLoad and OnUnload hooks do nothing; subclasses can override these virtual
 * methods to react to loading and unloading.
 */
using System.Windows;
using SolnoTix.Services;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Enums;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets
{
	public class DockingPanelMediator
	{
		public virtual void OnLoad()
		{
		}

		public virtual void OnUnload()
		{
		}
	}
}
