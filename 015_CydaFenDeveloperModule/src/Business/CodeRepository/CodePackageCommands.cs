/*
 * Exposes publish, compile and display commands that take a code package from the UI and hand it
 * to the indicator manager or the trading system manager. Each handler first resolves the manager
 * through GetManager, which saves the package's open, modified editor so the manager works on the
 * saved code. Display also needs a data series. GetSeries either lets the user pick one in a
 * dialog or, when none exist, sends them to the data manager and stops the command.
 */
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.Business.Indicators;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using CydaFen.DeveloperModule.ViewModels;
using CydaFen.DeveloperModule.Views;
using SolnoTix.Algo.Core.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;

namespace CydaFen.DeveloperModule.Business.CodeRepository
{
	public class CodePackageCommands : ICodePackageCommands
	{
		#region Fields...

		/// <summary>
		/// Not public - only for current use. Service nethod for To create DataSeries Message.
		/// </summary>
		internal const string MessageCreateDataseries = "CreateDataSeries";

		private readonly IIndicatorManager _indicatorManager;
		private readonly ITradingSystemManager _tradingSystemManager;
		private readonly IStudioDockingService _dockingService;
		private readonly IInteractionService _interactionService;
		private readonly ITradeDataProvider _tradeDataProvider;
		
		#endregion

		#region Construstor...

		/// <summary>
		/// Initializes a new instance of the <see cref="CodePackageCommands"/> class.
		/// </summary>
		public CodePackageCommands(
			IIndicatorManager indicatorManager,
			ITradingSystemManager tradingSystemManager,
			IStudioDockingService dockingService,
			IInteractionService interactionService,
			ITradeDataProvider tradeDataProvider)
		{
			_indicatorManager = indicatorManager;
			_tradingSystemManager = tradingSystemManager;
			_dockingService = dockingService;
			_interactionService = interactionService;
			_tradeDataProvider = tradeDataProvider;

			// The commands are created once here, so the getter-only properties always return the
			// same instances, each bound to one handler below.
			PublishCommand = new DelegateCommandEx<ICodePackage>(OnPublishCommand);
			CompileCommand = new DelegateCommandEx<ICodePackage>(OnCompileCommand);
			DisplayCommand = new DelegateCommandEx<ICodePackage>(OnDisplayCommand);
		}

		#endregion

		#region Methods

		#region System - privates

		private void OnDisplayCommand(ICodePackage package)
		{
			// The series is chosen before GetManager runs, so if no series exist or the dialog is
			// cancelled, the handler returns without saving the editor.
			var series = GetSeries();
			if (series == null) return;

			var algoManager = GetManager(package);
			algoManager.Display(package, series);
		}

		private void OnCompileCommand(ICodePackage package)
		{
			var manager = GetManager(package);
			manager.Compile(package);
		}

		private void OnPublishCommand(ICodePackage package)
		{
			var manager = GetManager(package);
			manager.Publish(package);
		}

		private IAlgoManager GetManager(ICodePackage package)
		{
			var editor = _dockingService.FindEditorPanel(package);

			// A null editor, or one that is not an algorithm editor, fails this test, and nothing
			// is saved in that case.
			if (editor is
				CydaFen.DeveloperModule.ViewModels.IAlgoEditorViewModel &&
				editor.IsDirty)
			{
				editor.SaveCommand.Execute();
			}

			// Only Indicator maps to the indicator manager; every other package type goes to the
			// trading system manager.
			return package.Type == PackageType.Indicator
				? (IAlgoManager)_indicatorManager
				: _tradingSystemManager;
		}

		private DataSeries GetSeries()
		{
			if (_tradeDataProvider.GetDataSeriesCount() == 0)
			{
				// With no series to choose from, the user is shown this message and the data
				// manager view is opened; returning null ends the display command.
				_interactionService.ShowInfoBox(MessageCreateDataseries);
				_dockingService.OpenView(StudioViews.DataManager);
				return null;
			}

			// The selection is used only when DialogResult is true; a null or false result counts
			// as a cancel.
			var viewModel = _interactionService.ShowDialogEx<SelectDataSeriesView, ISelectDataSeriesViewModel>(null);
			if (!viewModel.DialogResult.GetValueOrDefault()) return null;

			return viewModel.SelectedSeries;
		}

		#endregion

		#endregion

		#region Properties...

		public IDelegateCommand<ICodePackage> PublishCommand { get; }

		public IDelegateCommand<ICodePackage> CompileCommand { get; }

		public IDelegateCommand<ICodePackage> DisplayCommand { get; }

		#endregion Properties


	}
}
