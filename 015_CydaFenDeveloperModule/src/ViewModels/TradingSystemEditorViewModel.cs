/*
 * Algorithm editor for trading-system packages. It passes its dependencies unchanged to
 * AlgoEditorViewModel, fixes the view type to StudioViews.TradingSystemEditor, and adds no
 * behaviour of its own.
 */
using IxneDor.Interfaces.Localization;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.Business.PropertyRegistry;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels
{
    /// <summary>
    /// Trading system editor
    /// </summary>
    public class TradingSystemEditorViewModel : AlgoEditorViewModel
    {
	    public TradingSystemEditorViewModel(ICodePackageRepository codePackageRepository, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, IPropertyRegistry propertyRegistry, ICodePackageCommands codePackageCommands) : 
			base(codePackageRepository, localizationRegistry, eventAggregator, propertyRegistry, StudioViews.TradingSystemEditor, codePackageCommands)
		{
		}
	}
}
