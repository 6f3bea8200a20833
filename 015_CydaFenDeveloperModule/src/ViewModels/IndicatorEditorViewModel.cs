/*
 * Acts as the code editor for indicator packages. It adds no behaviour of its own and only hands
 * its services, together with the indicator editor view id, to the algorithm editor base.
 */
using IxneDor.Interfaces.Localization;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.Business.PropertyRegistry;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels
{
  public class IndicatorEditorViewModel : AlgoEditorViewModel
  {
    /// <summary>
    /// Every dependency is passed to the base unchanged. The view id is the one fixed argument.
    /// </summary>
    public IndicatorEditorViewModel(
      ICodePackageRepository codePackageRepository, 
      ILocalizationRegistry localizationRegistry, 
      IEventAggregator eventAggregator,
      IPropertyRegistry propertyRegistry,
      ICodePackageCommands codePackageCommands) 
      : base(codePackageRepository, 
            localizationRegistry, 
            eventAggregator, 
            propertyRegistry, 
            StudioViews.IndicatorEditor, 
            codePackageCommands)
    {
    }
  }
}
